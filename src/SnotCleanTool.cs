/*
 * Drag tool that carries snot pieces to a plate. Start hooks the plate's show-end callback and
 * creates a progress bar. Each drag shows the plate and aims at the original container. The first
 * hover picks up a piece, hides it and retargets the tool to the plate. The second hover drops the
 * piece into the plate, and its callback counts the clean and finishes the tool once cleanCount
 * pieces are placed. Releasing the drag before placing restores the carried piece.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine.Events;

public class SnotCleanTool : CollisionTriggerTool
{
    public enum CleanStep
    {
        None,
        CleanStart,
        SpirteIn,
        SpirtePlaced,
        CleanEnd,
    }
    [Header("plate")]
    public Plate plate;

    /// <summary>
    /// Both sprite arrays are indexed by the last digit of the collider's name minus one, so a name
    /// ending in 1 uses element 0.
    /// </summary>
    public Sprite[] MoveingSprite;
    public Sprite[] PlaceSprite;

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
    public string placeSoundPath = "Tools/place";
    /// <summary>
    /// If left empty, the drag keeps its own trigger point while carrying.
    /// </summary>
    [Tooltip("与盘子的触发点，默认为UGUIDrag的触发点")]
    public Transform toPlateTriggerPos;

    private Transform m_UGUIDragTriggerPos;//与盘子的触发点

    private Transform m_originalTarget;//指示擦拭点
    private CleanStep m_cleanStep;
    /// <summary>
    /// Pieces placed so far; it is compared with cleanCount in onToPlate and reset to zero by
    /// ResetStatus.
    /// </summary>
    private int m_cleanedCount;
    /// <summary>
    /// The piece currently carried; it is non-null only between pickup and placement.
    /// </summary>
    private Collider2D m_spriteToClean;
    /// <summary>
    /// Always 0 outside clean; it adds the piece in hand to the progress shown at pickup.
    /// </summary>
    private int progressNum;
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
        plate.showSetSpriteEffect = true;
        // Lets indicators appear once the plate finishes showing, if the piece was picked up
        // before then.
        plate.OnShowEnd += OnShowEnd;
        _proBar = ProgressBar.AddBarToScene();

    }

    private ProgressBar _proBar;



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

    protected override void OnDragToolBegin(UGUIDrag drag, PointerEventData eventData)
    {
        setTarget(m_originalTarget);
        m_spriteToClean = null;
        base.OnDragToolBegin(drag, eventData);
        m_cleanStep = CleanStep.CleanStart;
        m_drag.triggerPos = m_UGUIDragTriggerPos;
        plate.showPlate();
        if (_proBar != null)
        {
            _proBar.showProgress();
            // Integer percentage, and cleanCount must be at least 1. With 1 of 3 cleaned, 1*100/3
            // gives 33.
            _proBar.SetPersent((m_cleanedCount * 100/ cleanCount));
        }
    }


    protected override void OnDragToolEnd(UGUIDrag drag, PointerEventData eventData)
    {
        base.OnDragToolEnd(drag, eventData);
        m_cleanStep = CleanStep.CleanEnd;
        // Releasing while carrying puts the piece back: its collider is re-enabled and its object
        // reactivated, so it can be grabbed again.
        if (m_spriteToClean != null)
        {
            m_spriteToClean.enabled = true;
            m_spriteToClean.gameObject.SetActive(true);
            m_spriteToClean = null;
        }
        plate.hidePlate();
        progressNum = 0;
        if (_proBar != null)
        {
            _proBar.hideProgress(0.3f);
        }
    }



    private void OnShowEnd()
    {
        if (m_cleanStep == CleanStep.SpirteIn)
        {
            removeIndicators();
            showIndicators();
        }
    }

    private void playdefaultImgAnim()
    {
        var tween = DOTween.Sequence();
        tween.Append(tool_default_Image.transform.DOLocalMoveX(-40f, 0.3f));
        tween.Append(tool_default_Image.transform.DOLocalMoveX(0f, 0.3f));
    }



    /// <summary>
    /// Two-step state machine: CleanStart picks a piece up and SpirteIn places it; other steps
    /// ignore hovers.
    /// </summary>
    protected virtual void clean(Collider2D col)
    {
        if (m_cleanStep == CleanStep.CleanStart)
        {
            playdefaultImgAnim();
            onCatchSprite(col);
            // The last character of the name must be a digit 1 through 9. For a name ending in 2,
            // '2' is 50 in the char code, and 50-49 gives index 1.
            string digit = col.gameObject.name.Substring(col.gameObject.name.Length - 1, 1);

            tool_default_Image.sprite = MoveingSprite[digit[0] - 49];
            tool_default_Image.SetNativeSize();
            
            removeIndicators();
            setTarget(plate.transform);
            // If the plate is still animating in, the indicators come from OnShowEnd instead.
            if (plate.isShowing && plate.isShowEnd)
            {
                showIndicators();
            }
            m_cleanStep = CleanStep.SpirteIn;
            // Hidden and remembered so a drop before placement can restore it in OnDragToolEnd.
            col.gameObject.SetActive(false);
            m_spriteToClean = col;
            if (toPlateTriggerPos != null)
            {
                m_drag.triggerPos = toPlateTriggerPos;
            }
			AudioManager.Instance.PlaySoundEffect(cleanSoundPath,1);

            progressNum += 1;
            if (_proBar != null)
            {
                // Counts the piece in hand as done. With 1 of 3 already cleaned, (1+1)*100/3 gives
                // 66.
                _proBar.SetPersent(((progressNum + m_cleanedCount) * 100/ cleanCount));
            }
            progressNum = 0;
           
        }
        else if (m_cleanStep == CleanStep.SpirteIn)
        {

            onSpirtePlaced(m_spriteToClean);

            // The index is read from the carried piece's name, not from the plate collider just
            // hovered.
            string digit = m_spriteToClean.gameObject.name.Substring(m_spriteToClean.gameObject.name.Length - 1, 1);
            int spriteIndex = digit[0] - 49;
            m_spriteToClean = null;
            SetDragEnable(false);
            SetTouchEnable(false);
            tool_default_Image.gameObject.SetActive(false);
            removeIndicators();
            m_cleanStep = CleanStep.SpirtePlaced;
            // onToPlate runs when the plate finishes placing the sprite, so counting and
            // completion wait for it.
            plate.setSpriteInPlate(PlaceSprite[spriteIndex], onToPlate);
            AudioManager.Instance.PlaySoundEffect(placeSoundPath);
            if (_proBar != null)
            {
                _proBar.hideProgress(0.4f);
            }
           
           
            
        }
    }


    

    /// <summary>
    /// Override hooks; the base pickup raises the catch event, and the placement hook does nothing.
    /// </summary>
    protected virtual void onCatchSprite(Collider2D col)
    {
        m_OnCatchSpriteEvent.Invoke();
    }
    protected virtual void onSpirtePlaced(Collider2D col)
    {

    }
    /// <summary>
    /// Shows the tool again with its used sprite if one is set. It returns the tool, hides the
    /// plate and counts the piece.
    /// </summary>
    private void onToPlate()
    {

        tool_default_Image.gameObject.SetActive(true);
        if (tool_used_sprite)
        {
            tool_default_Image.sprite = tool_used_sprite;
        }
            m_drag.BackPosition();
            plate.hidePlate();
            m_cleanedCount++;
            m_OnCatchSuccessEvent.Invoke();

        // The equality check fires the finish event once, exactly when the count reaches
        // cleanCount.
        if (m_cleanedCount == cleanCount)
        {
            _onAllFinishEvent.Invoke();
            finishTool();
        }

    }


    private void setTarget(Transform target)
    {
        collidersContainer = target;
        updateContainer();
    }
    /// <summary>
    /// Hides the plate, reactivates the original container and its direct children, and zeroes the
    /// count so the pieces can be cleaned again.
    /// </summary>
    public override void ResetStatus()
    {
        base.ResetStatus();
        plate.hidePlate();
        if (m_originalTarget != null)
        {
            m_originalTarget.gameObject.SetActive(true);
            for (int i = 0; i < m_originalTarget.childCount; i++)
            {
                m_originalTarget.GetChild(i).gameObject.SetActive(true);
            }
        }
        m_cleanStep = CleanStep.None;
        m_cleanedCount = 0;
    }
}
