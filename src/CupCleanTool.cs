/*
 * Runs a two-stage pick-and-place drag: first grab one sprite from the original collider
 * container, then drop it on a plate. m_cleanStep moves from CleanStart to SpirteIn on the grab
 * and to SpirtePlaced on the drop. The plate calls onToPlate once the placed sprite is set, and
 * that call counts the clean. After cleanCount cleans the tool finishes; before that it resets to
 * grab again. The hover target switches between the original container and the plate, and
 * releasing the drag puts an unplaced sprite back.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;

public class CupCleanTool : CollisionTriggerTool
{
    /// <summary>
    /// CleanEnd marks a released drag; None is set only by ResetStatus.
    /// </summary>
    public enum CleanStep
    {
        None,           //无状态
        CleanStart,     //清洁开始
        SpirteIn,       //sprite进入
        SpirtePlaced,   //sprite放置
        CleanEnd,       //清洁结束
    }
    [Header("plate")]
    public Plate plate;
    public Sprite[] MoveingSprite;
    public Sprite[] PlaceSprite;
    [Header("sound")]
    public string cleanSoundPath;
    [Tooltip("与盘子的触发点，默认为UGUIDrag的触发点")]
    public Transform toPlateTriggerPos;

    public int cleanCount = 1;
    public string placeSoundPath = "Tools/place";

    [SerializeField]
    private UnityEvent m_OnCatchSpriteEvent = new UnityEvent();
    [SerializeField]
    private UnityEvent m_OnCatchSuccessEvent = new UnityEvent();
    public UnityEvent OnCatchSpriteEvent
    {
        get { return m_OnCatchSpriteEvent; }
    }
    public UnityEvent OnCatchSuccessEvent
    {
        get { return m_OnCatchSuccessEvent; }
    }

    [SerializeField]
    private UnityEvent _onAllFinishEvent = new UnityEvent();
    public UnityEvent onAllFinishEvent
    {
        get { return _onAllFinishEvent; }
    }

    /// <summary>
    /// These hold the values that Start caches, so each new drag or reset can switch back from the
    /// plate to the original target and trigger point.
    /// </summary>
    private Transform m_UGUIDragTriggerPos;
    private Transform m_originalTarget;
    private CleanStep m_cleanStep;
    private int m_cleanedCount;
    /// <summary>
    /// This is the grabbed collider, kept hidden while it travels to the plate; when it is non-null
    /// the sprite has not been placed yet.
    /// </summary>
    private Collider2D m_spriteToClean;

    public CleanStep cleanStep { get { return m_cleanStep; } }

    protected override void Start() 
    {
        base.Start();
        m_originalTarget = collidersContainer;
        m_UGUIDragTriggerPos = m_drag.triggerPos;
        plate.showSetSpriteEffect = true;
        // OnShowEnd redraws the indicators once the plate has finished showing, if a sprite is
        // being carried.
        plate.OnShowEnd += OnShowEnd;
    }

    protected override void OnToolHover(Collider2D[] hoverObjs)
    {
        foreach(var col in hoverObjs)
        {
            if (col.enabled)
            {
                clean(col);
                break;
            }
        }
    }

    protected override void OnDragToolBegin(UGUIDrag drag, UnityEngine.EventSystems.PointerEventData eventData)
    {
        setTarget(m_originalTarget);
        m_spriteToClean = null;
        // IsShowToolTips is false only while the base begin runs, and true again afterwards.
        IsShowToolTips = false;
        base.OnDragToolBegin(drag, eventData);
        IsShowToolTips = true;
        m_cleanStep = CleanStep.CleanStart;
        m_drag.triggerPos = m_UGUIDragTriggerPos;
        // Indicators appear 0.4 seconds after the drag starts; the handle is kept so OnDragToolEnd
        // can cancel a pending show.
        _indicatorcorou = StartCoroutine(showIndicatorsTemp());
    }

    Coroutine _indicatorcorou;
    IEnumerator showIndicatorsTemp()
    {
        yield return new WaitForSeconds(0.4f);
        showIndicators();
        _indicatorcorou = null;
    }

    protected override void OnDragToolEnd(UGUIDrag drag, UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnDragToolEnd(drag, eventData);

        if (_indicatorcorou != null)
        {
            StopCoroutine(_indicatorcorou);
            _indicatorcorou = null;
        }

        m_cleanStep = CleanStep.CleanEnd;
        if (m_spriteToClean != null)
        {
            // A grabbed but undropped sprite is shown and enabled again, so it can be picked on
            // the next drag.
            m_spriteToClean.enabled = true;
            m_spriteToClean.gameObject.SetActive(true);
            m_spriteToClean = null;
        }
        plate.hidePlate();
    }
   

    private void OnShowEnd()
    {
        // Indicators are refreshed only in the carrying stage; they are cleared after placing and
        // are left alone then.
        if (m_cleanStep == CleanStep.SpirteIn)
        {
            removeIndicators();
            showIndicators();
        }
    }

    protected virtual void clean(Collider2D col)
    {
        
        if (m_cleanStep == CleanStep.CleanStart)
        {
            onCatchSprite(col);
            // The last character of the collider name picks the sprite index. For example, "cup2"
            // gives '2' - '1' = 1, so MoveingSprite[1] is used; names must end in a digit from 1
            // upward within the array length.
            string indexstr = col.gameObject.name.Substring(col.gameObject.name.Length -1, 1);
            tool_default_Image.sprite = MoveingSprite[indexstr[0] - '1'];
            tool_default_Image.SetNativeSize();
            removeIndicators();
            setTarget(plate.transform);
            // If the plate is already fully shown, indicators go up at once; otherwise OnShowEnd
            // shows them when the plate finishes.
            if (plate.isShowing && plate.isShowEnd)
            {
                showIndicators();
            }
            m_cleanStep = CleanStep.SpirteIn;
            col.gameObject.SetActive(false);
            m_spriteToClean = col;
            if (toPlateTriggerPos != null)
            {
                // While carrying, the drag uses toPlateTriggerPos for its trigger point when one
                // is set; OnDragToolBegin restores the cached one.
                m_drag.triggerPos = toPlateTriggerPos;
            }
            AudioManager.Instance.PlaySoundEffect(cleanSoundPath);
            plate.showPlate();
        }
        else if (m_cleanStep == CleanStep.SpirteIn)
        {
            // In this stage the plate is the hover target, so the index is read from the carried
            // sprite's name, not from col.
            onSpirtePlaced(m_spriteToClean);
            string indexstr = m_spriteToClean.gameObject.name.Substring(m_spriteToClean.gameObject.name.Length - 1, 1);
            int placeIndex = indexstr[0] - '1';
            m_spriteToClean = null;
            removeIndicators();
            m_cleanStep = CleanStep.SpirtePlaced;
            // onToPlate runs as the plate's callback after the sprite is set, and that is where
            // the clean is counted.
            plate.setSpriteInPlate(PlaceSprite[placeIndex], onToPlate);
            AudioManager.Instance.PlaySoundEffect(placeSoundPath);
            if (tool_used_sprite)
            {
                tool_default_Image.sprite = tool_used_sprite;
            }
                      
        }
    }
    protected virtual void onCatchSprite(Collider2D col)
    {
        m_OnCatchSpriteEvent.Invoke();
    }

    protected virtual void onSpirtePlaced(Collider2D col)
    {

    }

    private void onToPlate()
    {
        plate.hidePlate();

        m_cleanedCount++;
        m_OnCatchSuccessEvent.Invoke();
        // Finishing needs an exact match. For example, with cleanCount 3 the first two placements
        // reset the tool and the third finishes it.
        if (m_cleanedCount == cleanCount)
        {
            _onAllFinishEvent.Invoke();
            finishTool();
            m_drag.BackPosition();
            SetDragEnable(false);
            SetTouchEnable(false);
        }
        else
        {
            usingresettool();
        }
    }

    /// <summary>
    /// Rearms the tool for the next grab: the target goes back to the original container and the
    /// indicators show at once.
    /// </summary>
    private void usingresettool()
    {
        m_cleanStep = CleanStep.CleanStart;
        if (m_spriteToClean != null)
        {
            m_spriteToClean.enabled = true;
            m_spriteToClean.gameObject.SetActive(true);
            m_spriteToClean = null;
        }       
        setTarget(m_originalTarget);
        showIndicators();
    }

    private void setTarget(Transform target)
    {
        collidersContainer = target;
        updateContainer();
    }
    public override void ResetStatus()
    {
        base.ResetStatus();
        plate.hidePlate();
        if (m_originalTarget != null)
        {
            // Reactivates the container and each direct child, which brings back sprites that
            // clean hid with SetActive(false).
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
