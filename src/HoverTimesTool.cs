/*
 * Completes after _Times confirmations, each earned by more than _Speed hover calls over the first
 * collider in a hover call. Progress is pertimes percent per confirmation plus a share for the
 * current count. On completion the tool stops, returns the dragged object and drops its progress
 * bar.
 */
using UnityEngine;
using UnityEngine.Events;
/// <summary>
/// 经过多次触发后完成度为100%
/// </summary>
public class HoverTimesTool : CollisionTriggerTool
{
    #region HoverTimesChange
    [Space]
    [Header("DragTool Tool")]
    [SerializeField]
    private UnityEvent m_OnHoverconfirmEvent = new UnityEvent();

    public UnityEvent OnHoverconfirmEvent
    {
        get { return m_OnHoverconfirmEvent; }
    }

    /// <summary>
    /// Confirmations needed to finish. It must not be 0, because Start divides 100 by it.
    /// </summary>
    public int _Times = 5;
    /// <summary>
    /// A confirmation comes when the hover count exceeds this value, so 15 needs 16 calls.
    /// </summary>
    public int _Speed = 15;

    private int _hoverNum = 0;
    private int _finishTimes = 0;

    private ProgressBar _proBar;
    int pertimes;
    /// <summary>
    /// Only hoverObjs[0] is examined. The return sits outside the enabled check, so a disabled
    /// first collider ends the call with nothing counted.
    /// </summary>
    protected override void OnToolHover(Collider2D[] hoverObjs)
    {
        foreach (Collider2D hitObj in hoverObjs)
        {
            if (hitObj.enabled)
            {
                _hoverNum++;
                if (_hoverNum > _Speed)
                {
                    _hoverNum = 0;
                    _finishTimes ++;
                    m_OnHoverconfirmEvent.Invoke();
                    if (_finishTimes >= _Times)
                    {

                       
                        finishTool();
                        hitObj.enabled = false;
                        removeIndicators();
                        SetDragEnable(false);
                        SetTouchEnable(false);
                        m_drag.BackPosition();

                        _proBar.hideProgress(0.2f);
                        // Setting the bar to null stops the progress update below and the one on
                        // the next drag start.
                        _proBar = null;
                    }
                }
                if (_proBar != null)
                {
                    _proBar.showProgress();
                    // Integer math, evaluated left to right. With pertimes 20, _finishTimes 2,
                    // _hoverNum 7 and _Speed 15, this is 40 + 140/15 = 40 + 9 = 49.
                    _proBar.SetPersent(_finishTimes * pertimes + pertimes * _hoverNum / _Speed);
                }
            }
            return;
        }
    }
    /// <summary>
    /// Also stops the drag sound and clears its id.
    /// </summary>
    public override void finishTool()
    {
        base.finishTool();
        if (!string.IsNullOrEmpty(m_dragingToolSoundId))
        {
            AudioManager.Instance.StopMusicByGUID(m_dragingToolSoundId);
            m_dragingToolSoundId = null;
        }
    }

    protected override void Start()
    {
        // Integer division: _Times 5 gives 20, but _Times 3 gives 33, so the segments sum to 99
        // rather than 100.
        pertimes = 100 / _Times;
        base.Start();
        _proBar = ProgressBar.AddBarToScene();
    }

    protected override void OnDragToolBegin(UGUIDrag drag, UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnDragToolBegin(drag, eventData);
        if (_proBar != null)
        {
            _proBar.showProgress();
            _proBar.SetPersent(_finishTimes * pertimes + pertimes * _hoverNum / _Speed);
        }
    }

    protected override void OnDragToolEnd(UGUIDrag drag, UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnDragToolEnd(drag, eventData);
        if (_proBar != null)
            _proBar.hideProgress(0);
    }
    #endregion
}
