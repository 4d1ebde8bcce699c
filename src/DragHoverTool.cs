/*
 * Fires a confirm event when the tool is dropped on a collider. It also holds two strings, a
 * second prefab name and icon name, which outside code reads and writes through get2ndProfab,
 * set2ndProfab, get2ndIconName and set2ndIconName. On hover the tool is locked, sent back and
 * OnHoverconfirmEvent is raised.
 */
using UnityEngine;
using UnityEngine.Events;

public class DragHoverTool : CollisionTriggerTool
{
    /// <summary>
    /// These are only stored and returned here; this class does nothing else with them.
    /// </summary>
    [SerializeField]
    string secondProfab;
    [SerializeField]
    string secondIconName;

    [Space]
    [Header("DragHover Tool")]
    [SerializeField]
    private UnityEvent m_OnHoverconfirmEvent = new UnityEvent();
    public UnityEvent OnHoverconfirmEvent
    {
        get { return m_OnHoverconfirmEvent; }
    }
    public string get2ndProfab
    {
        get
        {
            return secondProfab;
        }
    }
    public void set2ndProfab(string profabName)
    {
        this.secondProfab = profabName;
    }

    public string get2ndIconName
    {
        get
        {
            return secondIconName;
        }
    }

    public void set2ndIconName(string iconName)
    {
        this.secondIconName = iconName;
    }
    protected override void OnToolHover(Collider2D[] hoverObjs)
    {
        foreach (var col in hoverObjs)
        {
            // The collider is left enabled, so the same target can confirm again if drag is turned
            // back on.
            if (col.enabled)
            {               
                removeIndicators();
                SetDragEnable(false);
                SetTouchEnable(false);
                m_drag.BackPosition();
                m_OnHoverconfirmEvent.Invoke();
            }
            break;
        }
    }
}
