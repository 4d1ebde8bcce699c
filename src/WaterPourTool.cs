/*
 * Pouring tool that, on the first hover over an enabled collider, disables that collider and locks
 * input. It raises its confirm event, moves onto the collider and tilts to pour with particles.
 * BackPosition undoes the pour and returns the tool.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using DG.Tweening;

public class WaterPourTool : CollisionTriggerTool
{
    /// <summary>
    /// The collider most recently poured on; it is disabled so it cannot trigger a second pour.
    /// </summary>
    public Collider2D _hoverthing;
    [Space]
    [Header("DragTool Tool")]
    [SerializeField]
    private UnityEvent m_OnHoverconfirmEvent = new UnityEvent();
    public UnityEvent OnHoverconfirmEvent
    {
        get
        {
            return m_OnHoverconfirmEvent;
        }
    }
  
    protected override void OnToolHover(Collider2D[] hoverObjs)
    {
        // Only the first collider is examined because the break is outside the if.
        foreach (var item in hoverObjs)
        {
            if (item.enabled)
            {
                _hoverthing = item;
                item.enabled = false;
                removeIndicators();
                SetDragEnable(false);
                SetTouchEnable(false);
                m_OnHoverconfirmEvent.Invoke();
                playWaterPour(item);
            }
            break;
        }
    }
    void playWaterPour(Collider2D col)
    {
        transform.DOMove(col.transform.position, 0.3f);
        // Tilts 80 degrees over 0.4s while moving for 0.3s; the first ParticleSystem on this
        // object or its children starts after the tilt.
        tool_default_Image.transform.DOLocalRotate(new Vector3(0f,0f,80f), 0.4f).OnComplete(delegate () { transform.GetComponentInChildren<ParticleSystem>().Play(); });
	}
	/// <summary>
	/// Stops the particles at once, then rotates back over 0.3s after a 0.5s delay, and only then
	/// returns the drag to its start.
	/// </summary>
	public void BackPosition()
    {
        transform.GetComponentInChildren<ParticleSystem>().Stop();
        tool_default_Image.transform.DOLocalRotate(new Vector3(0f, 0f, 0f), 0.3f).SetDelay(0.5f).OnComplete(delegate () { m_drag.BackPosition(); });
    }
}
