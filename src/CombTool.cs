/*
 * Counts strokes while the tool is dragged over a target and groups them into stages. Each counted
 * hover starts a 0.2 s delayed check, and _isAddNum blocks new strokes until that check runs. More
 * than _perRate strokes advance _changeNum and fire onFinishOnceEvent; reaching _AllNum stages
 * finishes the tool. A shared bar shows the completed stages plus the fraction of the current one.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
using UnityEngine.Events;

public class CombTool : CollisionTriggerTool
{
    private bool _isAddNum = false;

    private int _strokeNum = 0;

    private int _changeNum = 0;


    private ProgressBar _proBar;
    /// <summary>
    /// Percent of the bar per stage, 100 / _AllNum: 25 with 4 stages.
    /// </summary>
    private float _progressStageNum = 50;

    public int CurrentChangeNum => _changeNum;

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


    public int _perRate = 20;//画20次就切换一条
    public int _AllNum = 1;//完成工具需要切换的条数 目前最多6条 因为animator里只做到了当前最大切换数=6

    protected override void Start()
    {
        base.Start();
        _proBar = ProgressBar.AddBarToScene();
        _progressStageNum = 100 / (float)_AllNum;

    }

    protected override void OnToolHover(Collider2D[] hoverObjs)
    {
        foreach (Collider2D col in hoverObjs)
        {
            if (col.enabled && !_isAddNum)
            {
                _isAddNum = true;

                _strokeNum++;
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
            // Percent = stages done × stage size + strokes × stage size / _perRate. With _AllNum
            // 2, _perRate 20, one stage done and 10 strokes: 50 + 10 × 2.5 = 75.
            _proBar.SetPersent(_changeNum * _progressStageNum + _strokeNum * (_progressStageNum / _perRate));
        }
    }

    protected override void OnDragToolEnd(UGUIDrag drag, UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnDragToolEnd(drag, eventData);
        _proBar.hideProgress(0);
    }

    IEnumerator checkNumDelay()
    {
        yield return new WaitForSeconds(0.2f);
        checkNum();
    }

    void checkNum()
    {
        MonoBehaviour.print("=================_num = " + _strokeNum);
        if (_proBar != null)
        {
            _proBar.SetPersent(_changeNum * _progressStageNum + _strokeNum * (_progressStageNum / _perRate));
        }

        // Strict greater-than means a stage needs _perRate + 1 strokes, 21 with the default of 20.
        if (_strokeNum > _perRate)
        {
            _strokeNum = 0;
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
        // Released last, so the next hover can count another stroke.
        _isAddNum = false;
    }

    private void finishOnce(int changeNum)
    {
        _onFinishOnceEvent.Invoke();
    }

    /// <summary>
    /// Also stops the audio tracked by m_dragingToolSoundId and clears the id.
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

}
