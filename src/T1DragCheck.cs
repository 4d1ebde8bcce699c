/*
 * Fills a progress bar by repeated hovering and splits it into _AllNum stages of _perRate hovers
 * each. A hover of the first, enabled collider adds one to _num and blocks further counts until
 * checkNum runs 0.2 seconds later, so counting is rate-limited. When _num passes _perRate a stage
 * completes and onFinishOnceEvent fires. After _AllNum stages the tool is locked, returned and
 * onAllFinishEvent fires.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;

public class T1DragCheck : CollisionTriggerTool
{
    /// <summary>
    /// This flag is true while a count is waiting on checkNumDelay; hovers during that 0.2 seconds
    /// are ignored.
    /// </summary>
    private bool _isAddNum = false;
    private int _num = 0;
    private int _changeNum = 0;
    private ProgressBar _proBar;
    private float _progressStageNum = 50;
    public int CurrentChangeNum
    {
        get { return _changeNum; }
    }

    public int _perRate = 20;
    public int _AllNum = 1;

    [SerializeField]
    private UnityEvent _onFinishOnceEvent = new UnityEvent();
    public UnityEvent onFinishOnceEvent
    {
        get { return _onFinishOnceEvent; }
    }

    [SerializeField]
    private UnityEvent _onAllFinishEvent = new UnityEvent();
    public UnityEvent onAllFinishEvent
    {
        get { return _onAllFinishEvent; }
    }

    protected override void Start()
    {
        base.Start();
        _proBar = ProgressBar.AddBarToScene();
        // Each stage takes an equal share of 100. For example, _AllNum 4 gives 25 per stage.
        _progressStageNum = 100f / _AllNum;
    }

    protected override void OnToolHover(Collider2D[] hoverObjs)
    {
        foreach (var col in hoverObjs)
        {
            if (col.enabled && !_isAddNum)
            {
                _isAddNum = true;
                _num++;             
                StartCoroutine(checkNumDelay());
            }
            break;
        }
    }

    protected override void OnDragToolBegin(UGUIDrag drag, UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnDragToolBegin(drag, eventData);
        if (_proBar != null)
        {
            _proBar.showProgress();
            // The percent is the completed stages plus a partial stage. For example, with stage 50
            // and _perRate 20, _changeNum 1 and _num 10 give 50 + 10 * 2.5 = 75.
            _proBar.SetPersent(_changeNum * _progressStageNum + _num * (_progressStageNum / _perRate));
        }
    }

    protected override void OnDragToolEnd(UGUIDrag drag, UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnDragToolEnd(drag, eventData);
        _proBar.hideProgress(0);
    }


    private IEnumerator checkNumDelay()
    {
        yield return new WaitForSeconds(0.2f);
        checkNum();
    }

    private void checkNum()
    {
        print("=================_num = " + _num);        
        if (_proBar != null)
        {
            _proBar.SetPersent(_changeNum * _progressStageNum + _num * (_progressStageNum / _perRate));
        }
        // The test is strict, so a stage needs _perRate + 1 counts; at _num equal to _perRate the
        // bar already shows a full stage.
        if (_num > _perRate)
        {
            _num = 0;
            _changeNum++;
            finishOnce(_changeNum);
            if (_changeNum == _AllNum)
            {
                finishTool();
                removeIndicators();
                SetDragEnable(false);
                SetTouchEnable(false);
                m_drag.BackPosition();
                _proBar.hideProgress(0.7f);
                _onAllFinishEvent.Invoke();
            }
        }
        // The flag is cleared last, so the next hover can count again after this check.
        _isAddNum = false;
    }

    private void finishOnce(int num)
    {
        _onFinishOnceEvent.Invoke();
    }

    public override void finishTool()
    {
        base.finishTool();
        if (dragingParticle)
        {
            dragingParticle.Stop();
        }
        if (!string.IsNullOrEmpty(m_dragingToolSoundId))
        {
            AudioManager.Instance.StopMusicByGUID(m_dragingToolSoundId);
            m_dragingToolSoundId = null;
        }
    }
}
