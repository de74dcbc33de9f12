// Engine stand-in (not the engine): the frame loop, life cycle, coroutines, scene loading and
// instantiation that the host (example/) drives. See shared/STANDIN.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityEngine
{
    /// <summary>A running coroutine: a stack of nested iterators and what it waits for.</summary>
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal float wakeAt;
        internal int readyFrame;
        internal bool done;
    }
}

namespace StandIn
{
    /// <summary>What the host calls to play the engine's part: scenes, prefabs, frames, the mouse.</summary>
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> updaters = new List<MonoBehaviour>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<Component> held = new List<Component>();
        static int holding;
        static string nextScene;

        /// <summary>While true, new objects are prefabs: kept out of the scene, never awakened.</summary>
        public static bool MakingPrefabs;
        public static string SceneName { get; private set; }
        static int frameCount;

        /// <summary>Starts or frames are pending, coroutines run, or a scene waits to be loaded.</summary>
        public static bool Busy => pendingStart.Count > 0 || routines.Count > 0 || nextScene != null;

        public static void Reset()
        {
            ClearScene();
            scenes.Clear();
            nextScene = null;
            frameCount = 0;
            Time.time = 0;
            PlayerPrefs.values.Clear();
        }

        public static void AddScene(string name, Action layOut) => scenes[name] = layOut;

        internal static void RequestScene(string name) => nextScene = name;

        /// <summary>Destroys every scene object and lays out the named scene, then awakens it.</summary>
        public static void LoadScene(string name)
        {
            ClearScene();
            SceneName = name;
            Hold(scenes[name]);
        }

        static void ClearScene()
        {
            foreach (GameObject g in roots.ToList()) g.DestroyNow();
            pendingStart.Clear();
            updaters.Clear();
            routines.Clear();
        }

        /// <summary>One frame: time, pending Starts, Update, coroutines, then a requested scene.</summary>
        public static void Frame()
        {
            frameCount++;
            Time.time += FrameTime;
            while (pendingStart.Count > 0)
            {
                List<MonoBehaviour> batch = pendingStart.ToList();
                pendingStart.Clear();
                foreach (MonoBehaviour mb in batch.Where(b => !b.IsDead))
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
            updaters.RemoveAll(mb => mb.IsDead);
            foreach (MonoBehaviour mb in updaters.ToList())
                if (mb.started && mb.enabled && !mb.IsDead) Call(mb, "Update");
            foreach (Coroutine c in routines.ToList())
            {
                if (c.done || c.owner.IsDead) c.done = true;
                else if (c.readyFrame <= frameCount && Time.time >= c.wakeAt) Step(c);
            }
            routines.RemoveAll(c => c.done);
            Input.down = Input.up = false;
            if (nextScene != null)
            {
                string name = nextScene;
                nextScene = null;
                LoadScene(name);
            }
        }

        /// <summary>The mouse as the next frame sees it; a press or release lasts that frame.</summary>
        public static void Mouse(Vector3 position, bool press, bool release)
        {
            Input.mousePosition = position;
            Input.down = press;
            Input.up = release;
        }

        /// <summary>The engine's answer to a click on a board object: OnMouseUp on each of its scripts.</summary>
        public static void MouseUp(GameObject target)
        {
            foreach (MonoBehaviour mb in target.components.OfType<MonoBehaviour>().ToList()) Call(mb, "OnMouseUp");
        }

        /// <summary>Every scene object, roots in order and each one's children depth first.</summary>
        public static List<GameObject> SceneObjects() =>
            roots.ToList().SelectMany(r => r.transform.Hierarchy()).Select(t => t.gameObject).ToList();

        public static string PathOf(GameObject g)
        {
            string path = g.name;
            for (Transform t = g.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
            return path;
        }

        internal static bool Adding(GameObject g)
        {
            if (MakingPrefabs) return false;
            roots.Add(g);
            return true;
        }

        internal static void Awaken(Component c)
        {
            if (holding > 0) held.Add(c);
            else Wake(c);
        }

        static void Wake(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.IsDead) return;
            Call(mb, "Awake");
            if (mb.enabled) Call(mb, "OnEnable");
            pendingStart.Add(mb);
            if (FindMethod(mb.GetType(), "Update") != null) updaters.Add(mb);
        }

        /// <summary>Runs an action whose new components are awakened only once it has finished.</summary>
        static void Hold(Action action)
        {
            holding++;
            try { action(); }
            finally
            {
                if (--holding == 0)
                {
                    List<Component> batch = held.ToList();
                    held.Clear();
                    batch.ForEach(Wake);
                }
            }
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null) return m;
            }
            return null;
        }

        /// <summary>Calls a message method if the script has one; an exception is logged, as the engine does.</summary>
        static void Call(MonoBehaviour mb, string method)
        {
            MethodInfo m = FindMethod(mb.GetType(), method);
            if (m == null) return;
            try { m.Invoke(mb, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, root = routine };
            c.stack.Push(routine);
            routines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutine(IEnumerator routine) => routines.Where(c => c.root == routine).ToList().ForEach(c => c.done = true);

        /// <summary>Runs a coroutine up to its next yield; a yielded IEnumerator runs nested to its end.</summary>
        static void Step(Coroutine c)
        {
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    c.done = true;
                    return;
                }
                if (c.owner.IsDead) c.done = true;
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) c.done = true;
                    continue;
                }
                switch (top.Current)
                {
                    case IEnumerator nested:
                        c.stack.Push(nested);
                        continue;
                    case WaitForSeconds w:
                        c.wakeAt = Time.time + w.seconds;
                        return;
                    case WaitForSecondsRealtime w:
                        c.wakeAt = Time.time + w.seconds;
                        return;
                    default:
                        c.readyFrame = frameCount + 1;
                        return;
                }
            }
        }

        /// <summary>
        /// Copies an object's hierarchy as the engine instantiates it: each component is a new object
        /// of its type that receives the serialized fields, references into the original's own
        /// hierarchy pointing at the copy. The copy's scripts are awakened once it is complete.
        /// </summary>
        internal static T Copy<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            Hold(() =>
            {
                CopyTree(source, null, map);
                foreach (KeyValuePair<Object, Object> pair in map)
                    if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
            });
            return (T)map[original];
        }

        static void CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(parent == null ? source.name + "(Clone)" : source.name) { tag = source.tag };
            if (parent != null) copy.transform.SetParent(parent);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                Component made = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(made);
                Awaken(made);
                map[c] = made;
            }
            foreach (Transform child in source.transform.children) CopyTree(child.gameObject, copy.transform, map);
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            to.CopyState(from);
            for (Type t = from.GetType(); t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f)) f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static bool Serialized(FieldInfo f) =>
            !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField)))
            && !(f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(Dictionary<,>));

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o:
                    return map.TryGetValue(o, out Object copy) ? copy : o;
                case Array a:
                    Array array = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) array.SetValue(Remap(a.GetValue(i), map), i);
                    return array;
                case IList list when value.GetType().IsGenericType:
                    IList made = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) made.Add(Remap(item, map));
                    return made;
                default:
                    return value;
            }
        }
    }
}
