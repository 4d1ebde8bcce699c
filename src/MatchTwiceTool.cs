/*
 * Drag tool that lights a candle with a match in two touches. Each drag starts in CleanStart,
 * aimed at the original collider container. The first hover on an enabled collider plays a strike
 * animation, shows the match flame, retargets to the candle box and starts a looping sound. The
 * second hover locks input, lights the candle and stops the loop. When the match flame has shrunk,
 * the tool returns, the success event fires and the tool may slide away. Ending a drag sets
 * CleanEnd, which makes clean ignore further hovers.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine.Events;

public class MatchTwiceTool : CollisionTriggerTool
{
    public enum CleanStep
    {
        None,
        CleanStart,
        SpirteIn,
        SpirtePlaced,
        CleanEnd,
    }
    [Header("candle")]
    public Transform _CandleBox;
    public Transform _Candle;

    public int cleanCount = 1;//清理次数
    [SerializeField]
    private UnityEvent m_OnCatchSpriteEvent = new UnityEvent();
    public UnityEvent OnCatchSpriteEvent
    {
        get
        {
            return m_OnCatchSpriteEvent;
        }
    }
    [SerializeField]
    private UnityEvent m_OnCatchSuccessEvent = new UnityEvent();
    public UnityEvent OnCatchSuccessEvent
    {
        get
        {
            return m_OnCatchSuccessEvent;
        }
    }
    [SerializeField]
    private UnityEvent _onAllFinishEvent = new UnityEvent();
    public UnityEvent onAllFinishEvent
    {
        get
        {
            return _onAllFinishEvent;
        }
    }
    [Header("sound")]
    public string cleanSoundPath;
    public string matchFireSound;
    public string placeSoundPath = GameData.Instance.projectPrivateSymbol+"/Tools/place";
    /// <summary>
    /// Captured in Start and restored on each drag begin, so every drag uses the same trigger
    /// point.
    /// </summary>
    private Transform m_UGUIDragTriggerPos;//与牙刷的触发点

    /// <summary>
    /// The container the tool starts with, kept so setTarget can switch back to it on each new
    /// drag.
    /// </summary>
    private Transform m_originalTarget;//指示擦拭点
    private CleanStep m_cleanStep;

    public CleanStep cleanStep
    {
        get
        {
            return m_cleanStep;
        }
    }
    protected override void Start()
    {
        base.Start();
        m_originalTarget = collidersContainer;
        m_UGUIDragTriggerPos = m_drag.triggerPos;
    }

    /// <summary>
    /// Only the first enabled collider is handled per hover, so one hover advances at most one
    /// step.
    /// </summary>
    protected override void OnToolHover(Collider2D[] hoverObjs)
    {
        foreach (var item in hoverObjs)
        {
            if (item.enabled)
            {
                clean(item);
                break;
            }
        }
    }
    /// <summary>
    /// The target is reset before the base begin so the drag starts against the original container.
    /// </summary>
    protected override void OnDragToolBegin(UGUIDrag drag, PointerEventData eventData)
    {
        setTarget(m_originalTarget);
        base.OnDragToolBegin(drag, eventData);
        m_cleanStep = CleanStep.CleanStart;
        m_drag.triggerPos = m_UGUIDragTriggerPos;
    }
    /// <summary>
    /// Setting CleanEnd stops a released tool from advancing on a later hover until the next drag
    /// begins.
    /// </summary>
    protected override void OnDragToolEnd(UGUIDrag drag, PointerEventData eventData)
    {
        base.OnDragToolEnd(drag, eventData);
        m_cleanStep = CleanStep.CleanEnd;
        hideMatchFireOn();
    }
    //隐藏点火工具的火焰

    private void hideMatchFireOn()
    {
        transform.Find("Fire").DOScale(Vector3.zero, 0.6f).OnComplete(delegate () { 
        });
    }



    /// <summary>
    /// Refreshes the indicators only while waiting for the second touch.
    /// </summary>
    private void OnShowEnd()
    {
        if (m_cleanStep == CleanStep.SpirteIn)
        {
            removeIndicators();
            showIndicators();
        }
    }
    /// <summary>
    /// Nudges the tool image 60 to the right over 0.16s and back over 0.2s. After about 0.36s the
    /// flame appears.
    /// </summary>
    private void playdefaultImgAnim()
    {
        var tween = DOTween.Sequence();
        tween.Append(tool_default_Image.transform.DOLocalMoveX(60f, 0.16f));
        tween.Append(tool_default_Image.transform.DOLocalMoveX(0f, 0.2f));
        tween.OnComplete(delegate () {
            showMatchFire();
        });
    }



    //火柴显示效果
    void showMatchFire()
    {
        transform.Find("Fire").DOScale(Vector3.one, 0.4f);
    }
    /// <summary>
    /// A two-step state machine keyed on m_cleanStep; hovers in any other step are ignored.
    /// </summary>
    protected virtual void clean(Collider2D col)
    {
        if (m_cleanStep == CleanStep.CleanStart)
        {
            playdefaultImgAnim();
            removeIndicators();
            setTarget(_CandleBox);
            m_cleanStep = CleanStep.SpirteIn;
            showIndicators();
            AudioManager.Instance.PlaySoundEffect(cleanSoundPath, 1);

            // A looping track, whose id is kept so the second step or finishTool can stop it.
            m_dragingToolSoundId = AudioManager.Instance.PlayMusic(matchFireSound, 1f, true, false, true);
            m_OnCatchSpriteEvent.Invoke();

        }
        else if (m_cleanStep == CleanStep.SpirteIn)
        {
            // Input is locked so the candle sequence cannot be interrupted; nothing here turns it
            // back on.
            SetDragEnable(false);
            SetTouchEnable(false);
            removeIndicators();
            m_cleanStep = CleanStep.SpirtePlaced;
            AudioManager.Instance.PlaySoundEffect(placeSoundPath, 1f, 0, true);
            hideMatchFire();
            showCandleFire();
            if (!string.IsNullOrEmpty(m_dragingToolSoundId))
            {
                AudioManager.Instance.StopMusicByGUID(m_dragingToolSoundId);
                m_dragingToolSoundId = null;
            }
        }
    }
    //火柴火焰隐藏效果
    void hideMatchFire()
    {
        // The return to the start position, the success event and toolOut all wait until the 0.4s
        // flame shrink has finished.
        transform.Find("Fire").DOScale(Vector3.zero, 0.4f).OnComplete(delegate () { 
            m_drag.BackPosition();
   
            m_OnCatchSuccessEvent.Invoke();
            
            toolOut(); }) ;
    }

    void showCandleFire()
    {
        // The candle flame is optional, and if no child named candleFire exists the candle stays
        // unlit.
        var candlefireObj = _Candle.Find("candleFire");
        if (candlefireObj)
        {
            candlefireObj.DOScale(Vector3.one, 0.4f);
        }
    }

    /// <summary>
    /// Every hover target switch goes through here, so the container and its update always change
    /// together.
    /// </summary>
    private void setTarget(Transform target)
    {
        collidersContainer = target;
        updateContainer();
    }
    public bool _isToolOut = false;
    /// <summary>
    /// Only when _isToolOut is set: after a 0.8s delay the parent slides to local x 500 over 0.6s.
    /// Then the tool and the original target shrink to zero and dragging is disabled.
    /// </summary>
    void toolOut()
    {
        if(_isToolOut)
        {
            transform.parent.DOLocalMoveX(500, 0.6f).SetDelay(0.8f).OnComplete(delegate () {
                transform.localScale = Vector3.zero;
                m_originalTarget.transform.localScale = Vector3.zero;
                m_drag.enabled = false;
            });
        }

    }
    /// <summary>
    /// Reactivates the original container and its direct children, but not deeper descendants, and
    /// returns to the None step.
    /// </summary>
    public override void ResetStatus()
    {
        base.ResetStatus();
        if (m_originalTarget != null)
        {
            m_originalTarget.gameObject.SetActive(true);
            for (int i = 0; i < m_originalTarget.childCount; i++)
            {
                m_originalTarget.GetChild(i).gameObject.SetActive(true);
            }
        }
        m_cleanStep = CleanStep.None;
    }

    /// <summary>
    /// Also stops the drag particle and any looping match sound still playing, so finishing
    /// mid-drag leaves no sound behind.
    /// </summary>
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
