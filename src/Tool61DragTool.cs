/*
 * Ends a drag on the first hover over an enabled collider. The collider is disabled, drag and
 * touch are turned off, and a coroutine plays the particle effect, returns the dragged object and
 * fires the hover event. The tool finishes only when every collider has been disabled this way.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;
/// <summary>
/// hover后播放粒子特效，完成度为100%
/// </summary>
public class Tool61DragTool : CollisionTriggerTool
{
    #region DragTool
    [Space]
    [Header("DragTool Tool")]
    [SerializeField]
    private UnityEvent m_OnHoverconfirmEvent = new UnityEvent();

	[SerializeField]
	private UnityEvent m_OnfinishEvent = new UnityEvent();

	public ParticleSystem _particleSystem;

    public UnityEvent OnHoverconfirmEvent
    {
        get { return m_OnHoverconfirmEvent; }
    }

	public UnityEvent OnFinishEvent
	{
		get { return m_OnfinishEvent; }
	}

    /// <summary>
    /// Only hoverObjs[0] is examined, because the return is outside the enabled check.
    /// </summary>
    protected override void OnToolHover(Collider2D[] hoverObjs)
    {
        foreach (Collider2D hitObj in hoverObjs)
        {
            if (hitObj.enabled)
            {
                hitObj.enabled = false;
                removeIndicators();
                SetDragEnable(false);
                SetTouchEnable(false);
				StartCoroutine(playParticle());


            }

            return;
        }
    }

	IEnumerator playParticle()
	{
		// Waits for the end of the frame before playing the effect, then 0.5 seconds of scaled
		// time before the return and the event.
		yield return new WaitForEndOfFrame ();
		_particleSystem.Play ();
		yield return new WaitForSeconds (0.5f);
		m_drag.BackPosition();
		m_OnHoverconfirmEvent.Invoke();
		checkfinish ();
	}
	/// <summary>
	/// Finishes and fires the finish event only if no collider is still enabled. The loop stops at
	/// the first enabled one.
	/// </summary>
	void checkfinish()
	{
		bool allDisabled = true;
		for (int i = 0; i < colliders.Length; i++)
		{
			if (colliders[i].enabled == true)
			{
				allDisabled = false;
				break;
			}
		}
		if (allDisabled)
		{
			finishTool();
			m_OnfinishEvent.Invoke();
		}
	}
    #endregion
}
