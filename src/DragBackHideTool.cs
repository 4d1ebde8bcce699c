/*
 * On the first hover over an enabled target, blocks input, returns the tool, fires the confirm
 * event and makes the tool image transparent. The drag component is disabled 0.6 s later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 适用于挂号工具点确认效果
/// </summary>
public class DragBackHideTool : CollisionTriggerTool
{
    [Space]
    [Header("DragBackHide Tool")]

    [SerializeField]
    private UnityEvent m_OnHoverconfirmEvent = new UnityEvent();
    public UnityEvent OnHoverconfirmEvent
    {
        get { return m_OnHoverconfirmEvent; }
    }

    protected override void OnToolHover(Collider2D[] hoverObjs)
    {
        foreach (Collider2D col in hoverObjs)
        {
            if (col.enabled)
            {
                removeIndicators();

                SetDragEnable(false);
                SetTouchEnable(false);
                m_drag.BackPosition();

                m_OnHoverconfirmEvent.Invoke();
                onHoverHideSelf();
            }
            break;
        }
    }

    private void onHoverHideSelf()
    {
        // Alpha zero hides the image without deactivating the object. The coroutine started next
        // still runs, since coroutines stop when their object is deactivated.
        tool_default_Image.color = new Color(0, 0, 0, 0);
        StartCoroutine(disableDrag());
    }

    IEnumerator disableDrag()
    {
        yield return new WaitForSeconds(0.6f);
        m_drag.enabled = false;
    }
}
