/*
 * Base for components driven by a UI Slider. Awake loads the slider through LoadComponents, then
 * Start registers the subclass's OnChanged on the slider's value-changed event, so a slider must
 * be found before Start runs.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class BaseSlider : GalradorBehavior
{
    [Header("Base Slider")]
    [SerializeField] protected Slider slider;

    protected abstract void OnChanged(float newValue);
    protected override void Start()
    {
        base.Start();
        AddOnClickEvent();
    }

    protected virtual void FixedUpdate()
    {
    }

    protected override void LoadComponents()
    {
        base.LoadComponents();
        LoadSlider();
    }

    protected virtual void LoadSlider()
    {
        if (slider != null) return;
        slider = GetComponent<Slider>();
    }

    protected virtual void AddOnClickEvent()
    {
        slider.onValueChanged.AddListener(OnChanged);
    }
}
