/*
 * Base class for grid cells. It holds a size, a click callback and a selection state that
 * subclasses extend. Init sizes the widget to ItemWidth by ItemHeight and resizes its collider to
 * match, and Reappear and Disappear are empty hooks.
 */
using System;
using UnityEngine;

public class GridItem : MonoBehaviour
{
    public enum State
    {
        undefined,
        selected,
        normal,
        limited,
        inactive,
        unavaiable
    }

    public int Pading;
    public int ItemWidth;
    public int ItemHeight;

    protected State CurrentState;
    protected Action<GridItem> OnClickAction;

    protected virtual void Init()
    {
        var widget = GetComponent<UIWidget>();
        widget.SetDimensions(ItemWidth, ItemHeight);
        widget.ResizeCollider();
    }

    protected void SetClickAction(Action<GridItem> clickAction)
    {
        OnClickAction = clickAction;
    }

    /// <summary>
    /// Passes the clicked item itself to the callback, and does nothing if no callback is set.
    /// </summary>
    public virtual void OnGridElementClicked()
    {
        if (OnClickAction != null)
            OnClickAction(this);
    }

    public virtual void SetState(State theState)
    {
        CurrentState = theState;
    }

    public State GetCurrentState()
    {
        return CurrentState;
    }

    public virtual void Reappear()
    {

    }

    public virtual void Disappear()
    {

    }
}
