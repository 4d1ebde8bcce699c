/*
 * Confirms a drop on the first hovered collider. It records its name in colname, optionally
 * disables it, locks drag and touch, returns the tool and raises OnHoverconfirmEvent.
 */
using UnityEngine;
using UnityEngine.Events;

public class L4DragTool : CollisionTriggerTool
{
    public bool _isEnableCol;
    [Space]
    [Header("DragTool Tool")]
    [SerializeField]
    private UnityEvent m_OnHoverconfirmEvent = new UnityEvent();
    public UnityEvent OnHoverconfirmEvent
    {
        get { return m_OnHoverconfirmEvent; }
    }
    /// <summary>
    /// Listeners of OnHoverconfirmEvent can read this, because it is set before the event fires.
    /// </summary>
    public string colname;
	protected override void OnToolHover(Collider2D[] hoverObjs)
    {
        foreach (var col in hoverObjs)
        {
            if (col.enabled)
            {
                colname = col.name;
                // The collider is disabled only when _isEnableCol is true; otherwise it stays
                // hoverable.
                if (_isEnableCol) { col.enabled=false; }
                removeIndicators();
                SetDragEnable(false);
                SetTouchEnable(false);
                m_drag.BackPosition();
                m_OnHoverconfirmEvent.Invoke();
            }
            break;
        }
    }
}
