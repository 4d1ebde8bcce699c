/*
 * On a hover whose first collider is enabled, it clears indicators, locks drag and touch, returns
 * the tool and raises OnHoverconfirmEvent. The collider itself stays enabled.
 */
using UnityEngine;
using UnityEngine.Events;

public class L5DragTool : CollisionTriggerTool
{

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
        // Because of the break, a disabled first element ends the check even if later colliders
        // are enabled.
        foreach (var col in hoverObjs)
        {
            if (col.enabled)
            {              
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
