/*
 * Reacts to the first hovered target collider. If the tool's name starts with "no", the tool
 * returns to its start; otherwise it fires the confirm event, snaps onto the target, then shrinks
 * and fades out. The CollisionTriggerTool base delivers the hover and filters the colliders.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
/// <summary>
/// 适用于挂号工具点确认效果
/// </summary>
public class BagMiniDrag : CollisionTriggerTool
{
    [Space]
    [Header("BagMiniDrag Tool")]

    [SerializeField]
    private UnityEvent m_OnHoverconfirmEvent = new UnityEvent();
    public UnityEvent OnHoverconfirmEvent
    {
        get { return m_OnHoverconfirmEvent; }
    }

    /// <summary>
    /// Only the first collider in the filtered array is looked at. The break sits outside the
    /// enabled check, so a disabled first collider ends the loop with no effect. Drag and touch are
    /// turned off before the outcome is chosen.
    /// </summary>
    protected override void OnToolHover(Collider2D[] hoverObjs)
    {
        foreach (Collider2D col in hoverObjs)
        {
            if (col.enabled)
            {
                removeIndicators();

                SetDragEnable(false);
                SetTouchEnable(false);

                onToolHoverCheck(col);
            }
            break;
        }
    }

    private void onToolHoverCheck(Collider2D col)
    {
        if (toolName.StartsWith("no"))
        {//药不对
            m_drag.BackPosition();
        }
        else
        {//药对啦
            m_OnHoverconfirmEvent.Invoke();
            // Snapping to the target first makes the 0.4 s local move of (-40, -50) start from the
            // target's position; the scale and fade tweens run alongside it.
            this.transform.position = col.transform.position;
            m_drag.enabled = false;
            this.transform.DOLocalMove(transform.localPosition + new Vector3(-40, -50, 0), 0.4f);
            this.transform.DOScale(Vector3.zero, 0.4f);
            tool_default_Image.DOFade(0, 0.3f);
        }
    }

}
