/*
 * Reveals hidden sprites one by one as the tool hovers over their colliders. Each hit fades that
 * collider's SpriteRenderer in and disables the collider. It also increments _finishNum, and once
 * _finishNum reaches colliders.Length the tool is locked, returned and finished. _finishNum is
 * never reset in this class.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;
public class DragHoverNumTool : CollisionTriggerTool
{
    private int _finishNum = 0;
   

    [SerializeField]
    private UnityEvent _onWholeFinish = new UnityEvent();
    public UnityEvent OnWholeFinishEvt
    {
        get { return _onWholeFinish; }
    }

    protected override void Start()
    {
        base.Start();
    }

    protected override void OnToolHover(Collider2D[] hoverObjs)
    {
        // Only hoverObjs[0] is considered; if it is disabled the hover does nothing.
        foreach (var col in hoverObjs)
        {
            if (col.enabled)
            {
                removeIndicator(col.name);
                showColSpr(col);
                col.enabled = false;
                _finishNum++;
                checkfinish();
            }
            break;
        }
    }

    void showColSpr(Collider2D col)
    {
        // Fades the alpha to 1 over 0.4 seconds after a 0.3 second delay; the collider needs a
        // SpriteRenderer.
        col.GetComponent<SpriteRenderer>().DOFade(1, 0.4f).SetDelay(0.3f);
    }

    private void checkfinish()
    {
        // For example, with 4 colliders, the fourth hover of a distinct enabled collider meets 4
        // >= 4 and ends the tool.
        if (_finishNum >= colliders.Length)
        {
            removeIndicators();
            SetDragEnable(false);
            SetTouchEnable(false);
            m_drag.BackPosition();
            finishTool();
            _onWholeFinish.Invoke(); 
        }
    }

    public override void finishTool()
    {
        base.finishTool();
        if (!string.IsNullOrEmpty(m_dragingToolSoundId))
        {
            AudioManager.Instance.StopMusicByGUID(m_dragingToolSoundId);
            m_dragingToolSoundId = null;
        }
    }
}
