/*
 * Base for drag tools that react when the dragged object hovers over chosen 2D colliders. Start
 * asks the UGUIDrag to send hover events by method name. doOnToolHover keeps only the hovered
 * colliders in the tracked set and passes them to the overridable OnToolHover; an empty result
 * becomes a hover-out. Drag begin and end show and clear indicators through the shared Indicators
 * instance, and start and stop an optional particle effect.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
 

public class CollisionTriggerTool : BaseTool
{
    [Space]
    [Header("Collision Trigger Tool")]
    public Collider2D[] colliders;

    /// <summary>
    /// When set, colliders is replaced with every Collider2D under this transform at Start and on
    /// each updateContainer call.
    /// </summary>
    public Transform collidersContainer;

    public bool UpdateColsStartDrag = false;

    public ToolTips toolTipsPrefab = null;

    public ParticleSystem dragingParticle = null;//拖拽时例子效果

    /// <summary>
    /// Set when a filtered hover has matches and cleared on the next hover-out, so OnToolHoverOut
    /// runs once per hover.
    /// </summary>
    private bool isHovered = false;//判断当前碰撞触发（Collider2D）是否被覆盖 防止OnHover多次触发

    public bool IsShowToolTips = true;

    //hover碰到物触发
    [SerializeField]
    private UnityEvent m_onHoverCollisions = new UnityEvent();
    public UnityEvent onHoverCollisionsEvt
    {
        get { return m_onHoverCollisions; }
    }

    protected override void Start()
    {

        base.Start();

        if (m_drag)
        {
            m_drag.sendHoverEvent = true;
            // These strings must match the method names below for hover events to arrive.
            m_drag.onHoverMethodName = "doOnToolHover";
            m_drag.onHoverOutMethodName = "doOnToolHoverOut";
        }

        updateContainer();
    }

    /// <summary>
    /// With no container and no assigned array, an empty array keeps the loops over colliders from
    /// hitting null.
    /// </summary>
    public void updateContainer()
    {
        if (collidersContainer != null)
        {
            colliders = collidersContainer.GetComponentsInChildren<Collider2D>();
        }
        else if (colliders == null)
        {
            colliders = new Collider2D[0];
        }
    }


    /// <summary>
    /// OnToolHover runs before the empty check, so subclasses may receive an empty array.
    /// </summary>
    protected void doOnToolHover(Collider2D[] hoverObjs)
    {
        if (!IsToolEnable())
        {
            return;
        }

        Collider2D[] cols = filterColliders(hoverObjs);
        OnToolHover(cols);
        if (cols.Length > 0)
        {
            isHovered = true;
        }
        else
        {
            doOnToolHoverOut();
        }
    }

	/// <summary>
	/// The base version fires onHoverCollisionsEvt whenever any tracked collider is hovered.
	/// </summary>
	protected virtual void OnToolHover (Collider2D[] hoverObjs)
	{
		if(hoverObjs != null && hoverObjs.Length>0)
        {
            m_onHoverCollisions.Invoke();
        }
	}

    protected void doOnToolHoverOut()
    {
        if (isHovered)
        {
            isHovered = false;
            OnToolHoverOut();
        }
    }

	protected virtual void OnToolHoverOut ()
	{
		
	}

    protected override void OnDragToolBegin(UGUIDrag drag, UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnDragToolBegin(drag, eventData);

        if(UpdateColsStartDrag)
        {
            updateContainer();
        }

        if (IsShowToolTips && IsToolEnable())
        { //判断当前工具是否可拖拽
            showIndicators();
        }

        if (dragingParticle)
        {
            dragingParticle.Play();
        }
    }

    protected override void OnDragToolEnd(UGUIDrag drag, UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnDragToolEnd(drag, eventData);
        removeIndicators();

        if (dragingParticle)
        {
            dragingParticle.Stop();
        }

    }

    /// <summary>
    /// Matches by GameObject rather than by collider instance, so any collider on a tracked object
    /// counts.
    /// </summary>
    bool inColliders(Collider2D _col)
    {
        if (colliders != null)
        {
            foreach (Collider2D col in colliders)
            {
                if (col.gameObject == _col.gameObject)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Keeps the input order; an empty input gives an empty array.
    /// </summary>
    protected Collider2D[] filterColliders(Collider2D[] hoverObjs)
    {
        System.Collections.ArrayList matches = new System.Collections.ArrayList();
        foreach (Collider2D col in hoverObjs)
        {
            if (inColliders(col))
            {
                matches.Add(col);  
            }
        }
        return (Collider2D[])matches.ToArray(typeof(Collider2D));
    }

	/// <summary>
	/// Drops every tracked collider on the same GameObject as the given one. A later
	/// updateContainer rebuilds the set from the container.
	/// </summary>
	public void removeCollider(Collider2D collider){
        System.Collections.ArrayList kept = new System.Collections.ArrayList();
		foreach (Collider2D col in colliders) {
			if (col.gameObject != collider.gameObject) {
				kept.Add (col);
			}
		}
        colliders = (Collider2D[])kept.ToArray(typeof(Collider2D));
	}

    /// <summary>
    /// Only enabled colliders on active objects get an indicator. It is placed at the bounds centre
    /// and named after the GameObject, so removeIndicator can find it.
    /// </summary>
    public virtual void showIndicators()
    {
        foreach (Collider2D col in colliders)
        {
            if (col.enabled && col.gameObject.activeSelf)
            {
                showIndicator(col);
            }
        }
    }

    public void showIndicator(Collider2D col)
    {
        Indicators.Instance.showIndicator(col.bounds.center, col.gameObject.name, ToolTips.Direction.FACE_DEFAULT, toolTipsPrefab);
    }

    public void removeIndicators()
    {
        Indicators.Instance.removeIndicators();
    }

    public void removeIndicator(string indicatorName)
    {
        Indicators.Instance.removeIndicator(indicatorName);
    }

}
