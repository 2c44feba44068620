/*
 * Relays EventSystems callbacks on one GameObject to plain delegate fields that any component can
 * add to. Get returns the one listener per GameObject, creating it on first use, so DragObject and
 * MainTouch can share it. The pointer callbacks pass the event data along and drop any pointer
 * other than the mouse or the first touch, unless isMultiTouch is set. The selection and cancel
 * callbacks pass only the GameObject and are never filtered.
 */
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// 对事件进行统一处理
/// </summary>
public class EventTriggerListener : EventTrigger
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void VoidDelegateMove(GameObject go, PointerEventData eventData);


    public VoidDelegateMove onClick;
    public VoidDelegateMove onDown;
    public VoidDelegateMove onEnter;
    public VoidDelegateMove onExit;
    public VoidDelegateMove onUp;
    public VoidDelegate onSelect;
    public VoidDelegate onUpdateSelect;
    public VoidDelegateMove onClickData;
    public VoidDelegateMove onBeginDrag;
    public VoidDelegate onCancel;
    public VoidDelegate onDeselect;
    public VoidDelegateMove onDrag;
    public VoidDelegateMove onDrop;
    public VoidDelegateMove onEndDrag;
    public VoidDelegateMove onInitializePoteneialDrag;

    /// <summary>
    /// Never assigned in this class, so it stays false unless a subclass sets it, and the pointer
    /// filter below stays active.
    /// </summary>
    protected bool isMultiTouch;
    /// <summary>
    /// Reusing an existing component keeps all subscribers on one set of delegates. A second
    /// AddComponent would split them across two listeners.
    /// </summary>
    public static EventTriggerListener Get(GameObject go)
    {
        EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
        if (listener == null) listener = go.AddComponent<EventTriggerListener>();
        return listener;
    }

    #region 接口方法
    public override void OnBeginDrag(PointerEventData eventData)
    {
        // Mouse buttons have negative pointer ids and the first touch has id 0, so these pass. A
        // second finger (id 1 or higher) is dropped before any delegate runs.
        if (isMultiTouch != true && eventData.pointerId > 0) { return; }
        if (onBeginDrag != null) { onBeginDrag(gameObject, eventData); }
    }

    /// <summary>
    /// Non-pointer events carry no pointer id, so they reach their delegates unconditionally.
    /// </summary>
    public override void OnCancel(BaseEventData eventData)
    {
        if (onCancel != null) { onCancel(gameObject); }
    }

    public override void OnDeselect(BaseEventData eventData)
    {
        if (onDeselect != null) { onDeselect(gameObject); }
    }

    public override void OnDrag(PointerEventData eventData)
    {
        if (isMultiTouch != true && eventData.pointerId > 0) { return; }
        if (onDrag != null) { onDrag(gameObject, eventData); }
    }

    public override void OnDrop(PointerEventData eventData)
    {
        if (isMultiTouch != true && eventData.pointerId > 0) { return; }
        if (onDrop != null) { onDrop(gameObject, eventData); }
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        if (isMultiTouch != true && eventData.pointerId > 0) { return; }
        if (onEndDrag != null)
            onEndDrag(gameObject, eventData);
    }

    public override void OnInitializePotentialDrag(PointerEventData eventData)
    {
        if (isMultiTouch != true && eventData.pointerId > 0) { return; }
        if (onInitializePoteneialDrag != null)
            onInitializePoteneialDrag(gameObject, eventData);
    }

    /// <summary>
    /// onClick runs before onClickData, and both receive the same event data.
    /// </summary>
    public override void OnPointerClick(PointerEventData eventData)
    {
        if (isMultiTouch != true && eventData.pointerId > 0) { return; }
        if (onClick != null)
            onClick(gameObject, eventData);
        if (onClickData != null)
            onClickData(gameObject, eventData);
    }

    /// <summary>
    /// These overrides do not call the EventTrigger base methods, so entries configured on the base
    /// trigger list are not invoked for these events.
    /// </summary>
    public override void OnPointerDown(PointerEventData eventData)
    {
        if (isMultiTouch != true && eventData.pointerId > 0) { return; }
        if (onDown != null)
        {
            onDown(gameObject, eventData);
        }
    }

    public override void OnPointerEnter(PointerEventData eventData)
    {
        if (isMultiTouch != true && eventData.pointerId > 0) { return; }
        if (onEnter != null) { onEnter(gameObject, eventData); }
    }

    public override void OnPointerExit(PointerEventData eventData)
    {
        if (isMultiTouch != true && eventData.pointerId > 0) { return; }
        if (onExit != null) { onExit(gameObject, eventData); }

    }

    public override void OnPointerUp(PointerEventData eventData)
    {

        if (isMultiTouch != true && eventData.pointerId > 0) { return; }
        if (onUp != null)
        {
            onUp(gameObject, eventData);
        }
    }

    public override void OnSelect(BaseEventData eventData)
    {
        if (onSelect != null) { onSelect(gameObject); }
    }

    public override void OnUpdateSelected(BaseEventData eventData)
    {
        if (onUpdateSelect != null) { onUpdateSelect(gameObject); }
    }


    #endregion 

}
