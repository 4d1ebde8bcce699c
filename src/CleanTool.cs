/*
 * Runs a two-stage pick-and-place: dragging onto a target picks up a sprite, and dragging onto the
 * plate drops it there. m_cleanStep tracks the stage. Picking up swaps the tool image, hides the
 * target and retargets collision to the plate. Placing hands a sprite to the plate and waits for
 * its onToPlate callback. Each placement counts toward cleanCount, and ending a drag early
 * restores the hidden target.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class CleanTool : CollisionTriggerTool
{

    [Header("plate")]
    public Plate plate;

    public Sprite[] MoveingSprite;
    public Sprite[] PlaceSprite;
    /// <summary>
    /// Number of placements needed before onAllFinishEvent fires. It is compared with ==, so the
    /// exact value must be reached.
    /// </summary>
    public int cleanCount = 1;

    [Header("sound")]
    public string cleanSoundPath;
    public string placeSoundPath = "Tools/place";

    [SerializeField]
    private UnityEvent m_OnCatchSpriteEvent = new UnityEvent();
    public UnityEvent OnCatchSpriteEvent
    {
        get { return m_OnCatchSpriteEvent; }
    }
    [SerializeField]
    private UnityEvent m_OnCatchSuccessEvent = new UnityEvent();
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

    public enum CleanStep
    {
        None,
        CleanStart,
        SpirteIn,
        SpirtePlaced,
        CleanEnd,
    }

    [Tooltip("与盘子的触发点，默认为UGUIDrag的触发点")]
    public Transform toPlateTriggerPos;

    /// <summary>
    /// Trigger point the drag had at Start. It is restored at each drag start, after
    /// toPlateTriggerPos may have replaced it.
    /// </summary>
    private Transform m_UGUIDragTriggerPos;

    CleanStep m_cleanStep = CleanStep.None;

    public CleanStep cleanStep
    {
        get { return m_cleanStep; }
    }
    private int m_cleanedCount = 0;

    /// <summary>
    /// The original collidersContainer, kept because setTarget swaps the container to the plate
    /// during the second stage.
    /// </summary>
    private Transform m_originalTarget;

    /// <summary>
    /// Target that was picked up and hidden. It is non-null only between pick-up and placement, so
    /// drag end can bring it back.
    /// </summary>
    Collider2D m_spriteToClean = null;

    protected override void Start()
    {
        base.Start();

        m_originalTarget = collidersContainer;

        m_UGUIDragTriggerPos = m_drag.triggerPos;

        plate.showSetSpriteEffect = true;

        plate.OnShowEnd += OnShowEnd;
    }

    protected override void OnToolHover(Collider2D[] hoverObjs)
    {
        foreach (Collider2D col in hoverObjs)
        {
            if (col.enabled)
            {
                clean(col);
                break;
            }
        }
    }

    /// <summary>
    /// Resets to the original targets and the pick-up stage before the base handler runs, so the
    /// indicators it shows point at the targets rather than the plate.
    /// </summary>
    protected override void OnDragToolBegin(UGUIDrag drag, UnityEngine.EventSystems.PointerEventData eventData)
    {
        setTarget(m_originalTarget);
        m_spriteToClean = null;
        base.OnDragToolBegin(drag, eventData);
        m_cleanStep = CleanStep.CleanStart;
        m_drag.triggerPos = m_UGUIDragTriggerPos;
        plate.showPlate();
    }

    
    /// <summary>
    /// Ending a drag while carrying a sprite re-enables and shows that target so it can be picked
    /// again. The plate hides either way.
    /// </summary>
    protected override void OnDragToolEnd(UGUIDrag drag, UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnDragToolEnd(drag, eventData);

        m_cleanStep = CleanStep.CleanEnd;

        if (m_spriteToClean != null)
        {
            m_spriteToClean.enabled = true;
            m_spriteToClean.gameObject.SetActive(true);
            m_spriteToClean = null; 
        }

        plate.hidePlate();
    }

    /// <summary>
    /// Plate indicators appear only after the plate finishes showing, and only while a sprite is
    /// being carried.
    /// </summary>
    private void OnShowEnd()
    {
        if(m_cleanStep == CleanStep.SpirteIn)
        {
            removeIndicators();
            showIndicators();
        }
    }

    /// <summary>
    /// Called with the first enabled hovered collider. The current stage decides what happens, and
    /// the other stages ignore the hover.
    /// </summary>
    protected virtual void clean(Collider2D col)
    {

        //show moving sprite
        if (m_cleanStep == CleanStep.CleanStart)
        {
            onCatchSprite(col);
            // The last character of the target's name picks the sprite: a name ending in '2' gives
            // index 1. Names must end in a digit from 1 up to the array length.
            var numIndex = col.gameObject.name.Substring(col.gameObject.name.Length - 1, 1);
            tool_default_Image.sprite = MoveingSprite[numIndex[0] - '1'];
            tool_default_Image.SetNativeSize();
            removeIndicators();
            // From here on, collision checks the plate's colliders instead of the targets.
            setTarget(plate.transform);

            // If the plate is already fully shown, its indicators are shown now instead of waiting
            // for OnShowEnd.
            if (plate.isShowing && plate.isShowEnd)
            {
                showIndicators();
            }

            m_cleanStep = CleanStep.SpirteIn;
            col.gameObject.SetActive(false);
            m_spriteToClean = col;
            if (toPlateTriggerPos != null)
            {
                m_drag.triggerPos = toPlateTriggerPos;
            }
            AudioManager.Instance.PlaySoundEffect(cleanSoundPath, 1.0f, 0f, true);
        }
        else if (m_cleanStep == CleanStep.SpirteIn)
        {
            onSpirtePlaced(m_spriteToClean);
            var numIndex = m_spriteToClean.gameObject.name.Substring(m_spriteToClean.gameObject.name.Length - 1, 1);
            int index = numIndex[0] - '1';

            // Clearing this before the drag ends stops OnDragToolEnd from restoring the target
            // that was just placed.
            m_spriteToClean = null;
            SetDragEnable(false);
            SetTouchEnable(false);

            tool_default_Image.gameObject.SetActive(false);
            removeIndicators();

            m_cleanStep = CleanStep.SpirtePlaced;
            // Placement completes later: the plate calls onToPlate, which restores the tool image
            // and counts the placement.
            plate.setSpriteInPlate(PlaceSprite[index], onToPlate);

            AudioManager.Instance.PlaySoundEffect(placeSoundPath, 1.0f, 0f, true);
        }
    }

    protected virtual void onCatchSprite(Collider2D col)
    {
        m_OnCatchSpriteEvent.Invoke();
    }

    protected virtual void onSpirtePlaced(Collider2D col)
    {

    }

    /// <summary>
    /// Runs once per placement. With cleanCount 2, the second call fires onAllFinishEvent and
    /// finishes the tool.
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
        if (m_cleanedCount == cleanCount)
        {
            _onAllFinishEvent.Invoke();
            finishTool();
        }
    }

    /// <summary>
    /// Swapping the container and rebuilding the colliders switches the tool between the targets
    /// and the plate.
    /// </summary>
    private void setTarget(Transform target)
    {
        collidersContainer = target;
        updateContainer();
    }

    /// <summary>
    /// Reactivates the original container and its direct children hidden by pick-ups, then returns
    /// to the None stage with the count cleared.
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
