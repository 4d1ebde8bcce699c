/*
 * Counts target hits one at a time. Each first enabled hit is disabled, plays a sound and
 * particles, and sends the tool back. The tool finishes when the count reaches the number of
 * colliders.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 瓶子牌子替换工具
/// </summary>
public class ChangeBottleTool : CollisionTriggerTool
{
    int finishNum = 0;
    protected override void OnDragToolBegin(UGUIDrag drag, UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnDragToolBegin(drag, eventData);
    }

    protected override void OnToolHover(Collider2D[] hoverObjs)
    {
        foreach (Collider2D col in hoverObjs)
        {
            if (col.enabled)
            {
                // Disabling the collider first keeps the same target from being counted again on
                // later hovers.
                col.enabled = false;
                changeBottle(col);
                break;
            }
        }
    }

    private void changeBottle(Collider2D col)
    {
        //playSound

        AudioManager.Instance.PlaySoundEffect("Tools/button36", 1.0f, 0f, true);
        removeIndicators();

        SetDragEnable(false);
        SetTouchEnable(false);

        m_drag.BackPosition();

        showToolParticles(col.transform.position);

        // finishNum is not reset in this class, so with 3 colliders the third hit finishes the
        // tool.
        finishNum++;
        if (finishNum >= colliders.Length)
        {
            finishTool();
        }
    }

    IEnumerator delayFinish(float delay)
    {
        yield return new WaitForSeconds(delay);
        finishTool();
    }
}
