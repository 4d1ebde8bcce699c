/*
 * Tool that, on its first hover over an enabled collider, locks input and moves onto the collider
 * container instead of returning to its start. It then slides 80 units left and raises its confirm
 * event.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using DG.Tweening;

public class TDragNoBackTool : CollisionTriggerTool
{
    [Space]
    [Header("TDragNoBack Tool")]
    [SerializeField]
    private UnityEvent m_OnHoverconfirmEvent = new UnityEvent();
    public UnityEvent OnHoverconfirmEvent
    {
        get
        {
            return m_OnHoverconfirmEvent;
        }
    }

  
    /// <summary>
    /// Only the first collider is checked because the break sits outside the if.
    /// </summary>
    protected override void OnToolHover(Collider2D[] hoverObjs)
    {
        foreach (var item in hoverObjs)
        {
            if (item.enabled)
            {
                SetDragEnable(false);
                SetTouchEnable(false);
                setToolMove();
            }
            break;
        }
    }


    void setToolMove()
    {
        // Sibling index 1 places the tool second among its siblings, which changes its UI draw
        // order.
        this.transform.SetSiblingIndex(1);
        // Moves to the container over 0.8s, then slides 80 local units left over 1s; the event
        // fires only after both moves finish.
        transform.DOMove(collidersContainer.transform.position, 0.8f).OnComplete(delegate () { transform.DOLocalMoveX(transform.localPosition.x - 80, 1f).OnComplete(delegate () { m_OnHoverconfirmEvent.Invoke(); }); });

    }
}
