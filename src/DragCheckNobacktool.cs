/*
 * Confirms a drop on a collider without returning the tool. It remembers the first hovered
 * collider in _hoverthing, disables it and locks drag and touch, then raises OnHoverconfirmEvent.
 * The public BackPosition lets listeners send the tool home later.
 */
using UnityEngine;
using UnityEngine.Events;

public class DragCheckNobacktool : CollisionTriggerTool
{
    public Collider2D _hoverthing;
    [Space]
    [Header("DragTool Tool")]
    [SerializeField]
    private UnityEvent m_OnHoverconfirmEvent = new UnityEvent();
    public UnityEvent OnHoverconfirmEvent
    {
        get { return m_OnHoverconfirmEvent; }
    }
    protected override void OnToolHover(Collider2D[] hoverObjs)
    {
        // Only the first hovered collider is examined, since break runs whether or not it was
        // enabled.
        foreach (var col in hoverObjs)
        {
            if (col.enabled)
            {
                _hoverthing = col;
                col.enabled = false;
                removeIndicators();
                SetDragEnable(false);
                SetTouchEnable(false);
                m_OnHoverconfirmEvent.Invoke();
            }
            break;
        }
    }

    public void BackPosition()
    {
        // OnToolHover never calls this, so the tool stays where it was dropped until this is
        // called.
        m_drag.BackPosition();
    }
}
