using System;
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

/// <summary>
/// Drags a tool with the pointer and tweens it back home. While a drag moves the tool, every frame
/// the colliders under triggerPos are sent by name to onHoverMethodName (or onHoverOutMethodName
/// when there are none) on this GameObject.
/// </summary>
public class UGUIDrag : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    [Tooltip("The transform that follows the pointer; this object when empty")]
    public Transform dragTarget;

    [Tooltip("The point that hits targets; dragTarget when empty")]
    public Transform triggerPos;

    // Duration of the return tween.
    public float backDuring = 0.5f;

    [HideInInspector]
    public bool sendHoverEvent = false;
    [HideInInspector]
    public string onHoverMethodName;
    [HideInInspector]
    public string onHoverOutMethodName;

    public event Action<UGUIDrag, PointerEventData> OnDragBegin;
    public event Action<UGUIDrag, PointerEventData> OnDraging;
    public event Action<UGUIDrag, PointerEventData> OnDragEnd;
    // Raised when the return tween of BackPosition ends.
    public event Action<UGUIDrag> OnBackHome;

    private bool m_dragEnable = true;
    /// <summary>
    /// Turning it off stops the drag in progress: the tool stays where it is until the next drag
    /// or BackPosition, though the end of the drag is still reported.
    /// </summary>
    public bool dragEnable
    {
        get { return m_dragEnable; }
        set
        {
            m_dragEnable = value;
            if (!value)
            {
                m_isMoving = false;
            }
        }
    }

    private bool m_isDragging = false;
    private bool m_isMoving = false;
    private bool m_isHome = true;
    private Vector3 m_homePos;
    private Vector3 m_offset;
    private Tween m_backTween;
    private int m_hoverFrame = -1;

    void Awake()
    {
        if (dragTarget == null)
        {
            dragTarget = transform;
        }
    }

    void Start()
    {
        m_homePos = dragTarget.localPosition;
    }

    void OnDisable()
    {
        if (m_isMoving)
        {
            BackPosition();
        }
        m_isDragging = false;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (!m_dragEnable)
        {
            return;
        }
        if (m_backTween != null)
        {
            m_backTween.Kill();
            m_backTween = null;
        }
        // Home is taken only when the tool is at rest, not when it is caught on its way back.
        if (m_isHome)
        {
            m_homePos = dragTarget.localPosition;
            m_isHome = false;
        }
        m_isDragging = true;
        m_isMoving = true;
        m_offset = dragTarget.position - screenToWorld(eventData.position);

        if (OnDragBegin != null)
        {
            OnDragBegin(this, eventData);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!m_isMoving)
        {
            return;
        }
        dragTarget.position = screenToWorld(eventData.position) + m_offset;

        if (OnDraging != null)
        {
            OnDraging(this, eventData);
        }
        checkHover();
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (!m_isDragging)
        {
            return;
        }
        m_isDragging = false;
        // A drag that was not stopped by the tool goes home on release.
        if (m_isMoving)
        {
            BackPosition();
        }

        if (OnDragEnd != null)
        {
            OnDragEnd(this, eventData);
        }
    }

    void Update()
    {
        // Holding still over a target still counts as hovering it.
        if (m_isMoving)
        {
            checkHover();
        }
    }

    /// <summary>
    /// At most once a frame, whether from a pointer move or from Update.
    /// </summary>
    void checkHover()
    {
        if (!sendHoverEvent || m_hoverFrame == Time.frameCount)
        {
            return;
        }
        m_hoverFrame = Time.frameCount;

        Transform point = triggerPos != null ? triggerPos : dragTarget;
        Collider2D[] cols = Physics2D.OverlapPointAll((Vector2)point.position);
        if (cols.Length > 0)
        {
            SendMessage(onHoverMethodName, cols);
        }
        else
        {
            SendMessage(onHoverOutMethodName);
        }
    }

    /// <summary>
    /// Stops the drag in progress and tweens the tool to where its last drag began.
    /// </summary>
    public void BackPosition()
    {
        m_isMoving = false;
        if (m_backTween != null)
        {
            m_backTween.Kill();
        }
        m_backTween = dragTarget.DOLocalMove(m_homePos, backDuring).OnComplete(onBackEnd);
    }

    void onBackEnd()
    {
        m_backTween = null;
        m_isHome = true;
        if (OnBackHome != null)
        {
            OnBackHome(this);
        }
    }

    Vector3 screenToWorld(Vector2 screenPos)
    {
        Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y, 0));
        pos.z = dragTarget.position.z;
        return pos;
    }
}
