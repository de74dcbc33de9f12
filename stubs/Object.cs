// Engine stand-in (not the engine): the object model the game's scripts compile against.
// Written from the game's callers only; see shared/STANDIN.md for the behaviour it keeps.
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }
        internal virtual bool IsDead => destroyed;

        static bool IsNull(Object o) => o is null || o.IsDead;
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object other) => other is Object o ? this == o : other is null && IsNull(this);
        public override int GetHashCode() => base.GetHashCode();
        /// <summary>
        /// Returns the bare name here, whereas Unity's ToString adds the type in parentheses, as in
        /// "Cube (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() => name;

        /// <summary>Takes effect at once: the object leaves its parent and every lookup.</summary>
        public static void Destroy(Object obj)
        {
            // Unity marks the object and destroys it only after the current frame's update loop;
            // this stub destroys it at once.
            if (obj is GameObject go) go.DestroyNow();
            else if (obj is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
            else if (obj != null) obj.destroyed = true;
        }

        public static T Instantiate<T>(T original) where T : Object => Engine.Copy(original);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Engine.Copy(original);
            Transform t = copy is GameObject g ? g.transform : ((Component)(Object)copy).transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }

        public static T[] FindObjectsOfType<T>() => Engine.SceneObjects().SelectMany(g => g.components).OfType<T>().ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene;
        /// <summary>
        /// A plain field that takes any string, unlike Unity, where tag is a property and setting a
        /// tag missing from the tag list throws.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            inScene = Engine.Adding(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (inScene) Engine.Awaken(c);
            return c;
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() => transform.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => transform.GetComponentsInChildren<T>();

        /// <summary>
        /// Matches the whole name only, unlike Unity, where a name containing '/' is read as a
        /// hierarchy path and inactive objects are skipped.
        /// </summary>
        public static GameObject Find(string name) => Engine.SceneObjects().FirstOrDefault(g => g.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => Engine.SceneObjects().FirstOrDefault(g => g.tag == tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.SceneObjects().Where(g => g.tag == tag).ToArray();

        internal void DestroyNow()
        {
            if (destroyed) return;
            transform.Detach();
            foreach (GameObject g in transform.Hierarchy().Select(t => t.gameObject).ToList())
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal override bool IsDead => destroyed || gameObject.destroyed;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>()
        {
            foreach (Transform t in transform.Hierarchy())
                foreach (Component c in t.gameObject.components)
                    if (c is T found) return found;
            return default;
        }

        public T[] GetComponentsInChildren<T>() =>
            transform.Hierarchy().SelectMany(t => t.gameObject.components).OfType<T>().ToArray();

        /// <summary>The stand-in's own components copy their state into an instantiated copy.</summary>
        internal virtual void CopyState(Component from) { }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 local;
        public Quaternion rotation;

        public Vector3 localPosition { get => local; set => local = value; }

        public Vector3 position
        {
            // The world position is the parent's world position plus the local offset, so the
            // parent's rotation and scale are ignored, unlike Unity, which applies both.
            get => parentTransform == null ? local : parentTransform.position + local;
            set => local = parentTransform == null ? value : value - parentTransform.position;
        }

        /// <summary>Setting the parent keeps the world position, as the engine does.</summary>
        public Transform parent { get => parentTransform; set => SetParent(value); }

        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            Detach();
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
            else if (gameObject.inScene) Engine.roots.Add(gameObject);
            position = world;
        }

        internal void Detach()
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            else Engine.roots.Remove(gameObject);
            parentTransform = null;
        }

        /// <summary>Finds a child by name, or by a path of names such as "a/b/c"; null when missing.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        /// <summary>This transform, then its children depth first.</summary>
        internal IEnumerable<Transform> Hierarchy()
        {
            yield return this;
            foreach (Transform c in children.ToList())
                foreach (Transform t in c.Hierarchy())
                    yield return t;
        }

        internal override void CopyState(Component from)
        {
            local = ((Transform)from).local;
            rotation = ((Transform)from).rotation;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;

        internal override void CopyState(Component from) => enabled = ((Behaviour)from).enabled;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(System.Collections.IEnumerator routine) => Engine.StartCoroutine(this, routine);

        /// <summary>Finds the iterator method by name at any visibility up the class chain.</summary>
        public Coroutine StartCoroutine(string methodName) =>
            StartCoroutine((System.Collections.IEnumerator)Engine.FindMethod(GetType(), methodName).Invoke(this, null));

        public void StopCoroutine(System.Collections.IEnumerator routine) => Engine.StopCoroutine(routine);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }
}
