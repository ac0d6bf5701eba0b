/*
 * Extends EventTrigger so code can subscribe to UI pointer, drag, selection and navigation events
 * through C# events. Each override first calls the base handler, which runs callbacks configured
 * in the inspector trigger list, then raises the matching event with the same data. An event with
 * no subscribers is null, hence the guard before each raise. Because EventTrigger handles drag and
 * scroll events itself, placing this on a child of a ScrollRect keeps those events from reaching
 * the ScrollRect.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UGUIEvent : EventTrigger
{
    /// <summary>
    /// Generic, so one delegate type serves PointerEventData, AxisEventData and BaseEventData
    /// subscribers.
    /// </summary>
    public delegate void EventParam<T>(T t);

    public override void OnBeginDrag(PointerEventData eventData)
    {
        // Calling base first means inspector-configured entries run before code subscribers, the
        // same order in every override.
        base.OnBeginDrag(eventData);
        if (onBeginDrag != null)
            onBeginDrag(eventData);
    }

    public override void OnCancel(BaseEventData eventData)
    {
        base.OnCancel(eventData);
        if (onCancel != null)
            onCancel(eventData);
    }

    public override void OnDeselect(BaseEventData eventData)
    {
        base.OnDeselect(eventData);
        if (onDeselect != null)
            onDeselect(eventData);
    }

    public override void OnDrag(PointerEventData eventData)
    {
        base.OnDrag(eventData);
        if (onDrag != null)
            onDrag(eventData);
    }

    public override void OnDrop(PointerEventData eventData)
    {
        base.OnDrop(eventData);
        if (onDrop != null)
            onDrop(eventData);
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        base.OnEndDrag(eventData);
        if (onEndDrag != null)
            onEndDrag(eventData);
    }

    /// <summary>
    /// Raised when a press may become a drag, before OnBeginDrag.
    /// </summary>
    public override void OnInitializePotentialDrag(PointerEventData eventData)
    {
        base.OnInitializePotentialDrag(eventData);
        if (onInitializePotentialDrag != null)
            onInitializePotentialDrag(eventData);
    }

    public override void OnMove(AxisEventData eventData)
    {
        // Navigation input carries a move direction in AxisEventData rather than pointer data.
        base.OnMove(eventData);
        if (onMove != null)
            onMove(eventData);
    }

    public override void OnPointerClick(PointerEventData eventData)
    {
        base.OnPointerClick(eventData);
        if (onPointerClick != null)
            onPointerClick(eventData);
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);
        if (onPointerDown != null)
            onPointerDown(eventData);
    }

    public override void OnPointerEnter(PointerEventData eventData)
    {
        base.OnPointerEnter(eventData);
        if (onPointerEnter != null)
            onPointerEnter(eventData);
    }

    public override void OnPointerExit(PointerEventData eventData)
    {
        base.OnPointerExit(eventData);
        if (onPointerExit != null)
            onPointerExit(eventData);
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        base.OnPointerUp(eventData);
        if (onPointerUp != null)
            onPointerUp(eventData);
    }

    public override void OnScroll(PointerEventData eventData)
    {
        base.OnScroll(eventData);
        if (onScroll != null)
            onScroll(eventData);
    }

    public override void OnSelect(BaseEventData eventData)
    {
        base.OnSelect(eventData);
        if (onSelect != null)
            onSelect(eventData);
    }

    public override void OnSubmit(BaseEventData eventData)
    {
        base.OnSubmit(eventData);
        if (onSubmit != null)
            onSubmit(eventData);
    }

    /// <summary>
    /// The event system sends this to the selected object on each update, so subscribers run every
    /// frame while it stays selected.
    /// </summary>
    public override void OnUpdateSelected(BaseEventData eventData)
    {
        base.OnUpdateSelected(eventData);
        if (onUpdateSelected != null)
            onUpdateSelected(eventData);
    }

    /// <summary>
    /// Instance events: each component keeps its own subscriber lists, added with += and removed
    /// with -=.
    /// </summary>
    public event EventParam<PointerEventData> onBeginDrag;
    public event EventParam<BaseEventData> onCancel;
    public event EventParam<BaseEventData> onDeselect;
    public event EventParam<PointerEventData> onDrag;
    public event EventParam<PointerEventData> onDrop;
    public event EventParam<PointerEventData> onEndDrag;
    public event EventParam<PointerEventData> onInitializePotentialDrag;
    public event EventParam<AxisEventData> onMove;
    public event EventParam<PointerEventData> onPointerClick;
    public event EventParam<PointerEventData> onPointerDown;
    public event EventParam<PointerEventData> onPointerEnter;
    public event EventParam<PointerEventData> onPointerExit;
    public event EventParam<PointerEventData> onPointerUp;
    public event EventParam<PointerEventData> onScroll;
    public event EventParam<BaseEventData> onSelect;
    public event EventParam<BaseEventData> onSubmit;
    public event EventParam<BaseEventData> onUpdateSelected;
}
