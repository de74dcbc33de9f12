using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;



//Script of all buttons
public abstract class BaseButton : GalradorBehavior, IPointerDownHandler, IPointerUpHandler
{
    /// <summary>
    /// Filled from this object in LoadComponents when left empty in the inspector.
    /// </summary>
    [Header("BaseButton")] [SerializeField] protected Button button;
    //Events instantiate button

    protected override void Start()
    {
        base.Start();
        // Runs after base.Start, so the button has been loaded before the listener is added.
        AddOnClickEvent();
    }

    protected override void LoadComponents()
    {
        base.LoadComponents();
        LoadButton();
    }



    protected virtual void LoadButton()
    {
        if (this.button != null)
        {
            return;
        }
        this.button = GetComponent<Button>();
    }   
    protected virtual void AddOnClickEvent()
    {
        this.button.onClick.AddListener(OnClick);
    }

    protected abstract void OnClick();
    /// <summary>
    /// Marking the press as used stops other handlers, such as map clicks, from also reacting to
    /// it.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        // once it has handled the event, ensure that no other handler can do anything with the event:
        eventData.Use();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // once it has handled the event, ensure that no other handler can do anything with the event:
        eventData.Use();
    }

    

}
