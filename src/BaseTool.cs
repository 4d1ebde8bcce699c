using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// Base of every tool: hooks the UGUIDrag on the same object, turns its begin, move and end into
/// OnDragToolBegin, OnDragTool and OnDragToolEnd, and a tap into OnClickTool. A tool that was
/// locked by a hit is usable again once it is back home, unless it is finished.
/// </summary>
public class BaseTool : MonoBehaviour, IPointerDownHandler, IPointerClickHandler
{
    [Header("Base Tool")]
    public Image tool_default_Image;

    public Sprite tool_used_sprite;

    // Played when the tool is touched; empty means silent.
    public string clickToolSoundPath = string.Empty;

    [SerializeField]
    protected UnityEvent m_OnToolStart = new UnityEvent();

    [SerializeField]
    private UnityEvent m_OnDragBegin = new UnityEvent();
    public UnityEvent onDragBeginEvent
    {
        get { return m_OnDragBegin; }
    }

    [SerializeField]
    private UnityEvent m_OnDragEnd = new UnityEvent();
    public UnityEvent onDragEndEvent
    {
        get { return m_OnDragEnd; }
    }

    protected UGUIDrag m_drag;
    public UGUIDrag drag
    {
        get { return GetComponent<UGUIDrag>(); }
    }

    // GUID of a looping sound a tool plays while it is dragged; the drag's end stops it.
    protected string m_dragingToolSoundId;

    private bool m_toolFinished = false;
    public bool toolFinished
    {
        get { return m_toolFinished; }
    }

    private bool m_dragEnable = true;
    private bool m_touchEnable = true;
    private bool m_isLocked = false;

    /// <summary>
    /// The GameObject's name, so renaming the object renames the tool.
    /// </summary>
    public string toolName
    {
        get { return gameObject.name; }
    }

    protected virtual void Start()
    {
        m_drag = GetComponent<UGUIDrag>();
        if (m_drag)
        {
            m_drag.dragEnable = m_dragEnable;
            m_drag.OnDragBegin += onDragBegin;
            m_drag.OnDraging += onDraging;
            m_drag.OnDragEnd += onDragEnd;
            m_drag.OnBackHome += onBackHome;
        }
    }

    private void onDragBegin(UGUIDrag drag, PointerEventData eventData)
    {
        OnDragToolBegin(drag, eventData);
        m_OnDragBegin.Invoke();
    }

    private void onDraging(UGUIDrag drag, PointerEventData eventData)
    {
        OnDragTool(drag, eventData);
    }

    private void onDragEnd(UGUIDrag drag, PointerEventData eventData)
    {
        OnDragToolEnd(drag, eventData);
        m_OnDragEnd.Invoke();
    }

    private void onBackHome(UGUIDrag drag)
    {
        if (!m_toolFinished)
        {
            SetDragEnable(true);
            SetTouchEnable(true);
        }
    }

    protected virtual void OnDragToolBegin(UGUIDrag drag, PointerEventData eventData)
    {

    }

    protected virtual void OnDragTool(UGUIDrag drag, PointerEventData eventData)
    {

    }

    protected virtual void OnDragToolEnd(UGUIDrag drag, PointerEventData eventData)
    {
        if (!string.IsNullOrEmpty(m_dragingToolSoundId))
        {
            AudioManager.Instance.StopMusicByGUID(m_dragingToolSoundId);
            m_dragingToolSoundId = null;
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (m_touchEnable && !m_isLocked && !string.IsNullOrEmpty(clickToolSoundPath))
        {
            AudioManager.Instance.PlaySoundEffect(clickToolSoundPath);
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (m_touchEnable && !m_isLocked)
        {
            OnClickTool();
        }
    }

    protected virtual void OnClickTool()
    {

    }

    public virtual void finishTool()
    {
        m_toolFinished = true;
    }

    public virtual void ResetStatus()
    {
        m_toolFinished = false;
        SetDragEnable(true);
        SetTouchEnable(true);
    }

    /// <summary>
    /// Turning dragging off also stops the drag in progress: the tool no longer follows the finger
    /// and no longer sends hovers until a new drag begins.
    /// </summary>
    public void SetDragEnable(bool enable)
    {
        m_dragEnable = enable;
        if (m_drag)
        {
            m_drag.dragEnable = enable;
        }
    }

    public void SetTouchEnable(bool enable)
    {
        m_touchEnable = enable;
    }

    public bool IsToolEnable()
    {
        return m_dragEnable && m_touchEnable && !m_isLocked;
    }

    /// <summary>
    /// May run before Start (lockers call it on new tools), so the drag is fetched here.
    /// </summary>
    public void SetLocked()
    {
        m_isLocked = true;
        UGUIDrag d = GetComponent<UGUIDrag>();
        if (d)
        {
            d.enabled = false;
        }
    }

    public void SetUnlocked()
    {
        m_isLocked = false;
        UGUIDrag d = GetComponent<UGUIDrag>();
        if (d)
        {
            d.enabled = true;
        }
    }

    protected void showToolParticles(Vector3 pos)
    {
        GameObject particles = Instantiate(Resources.Load<GameObject>(GameData.Instance.projectPrivateSymbol + "/1toolstar"));
        particles.transform.SetParent(GameObject.Find("/Canvas").transform, false);
        particles.transform.position = pos;
        AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/UI/shiny", 1, 0, true);
    }
}
