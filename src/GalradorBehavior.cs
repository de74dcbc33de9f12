using UnityEngine;

//
// GalradorBehavior esposes Unity's lifecycle methods.
// See https://docs.unity3d.com/Manual/ExecutionOrder.html.
//
public class GalradorBehavior : MonoBehaviour
{
    // Override to apply settings after the object is created.
    protected virtual void Awake()
    {
        // Components load in Awake, so they are ready before any Start runs.
        LoadComponents();
    }

    // Override to apply settings after all Awake() methods have run.
    protected virtual void Start()
    {
    }

    // Override to apply custom logic when inspector is recently attached, or 
    // 'Reset' is clicked.
    protected virtual void Reset()
    {
        // Loads components before setting default values, which may rely on them.
        LoadComponents();
        ResetValue();
    }

    // Override to load component into the game object.
    protected virtual void LoadComponents()
    {
    }

    // Override to load the default setting for this game component.
    protected virtual void ResetValue()
    {
    }

    // Override to perform custom logic when the object is enabled.
    protected virtual void OnEnable()
    {
    }

    // Override to perform custom logic when the object is disable.
    protected virtual void OnDisable()
    {
    }
}
