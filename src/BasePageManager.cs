/*
 * Base of the level pages. The pages override Start, which runs the preload, and PreLoadComplete,
 * where it ends. EVENT_REMOVE_LOADING is the Messenger event of the loading screen's removal.
 */
using UnityEngine;

public abstract class BasePageManager : MonoBehaviour
{
	public const string EVENT_REMOVE_LOADING = "event_remove_loading";

	protected virtual void Start()
	{
	}

	/// <summary>
	/// Nothing is loaded ahead, so the preload completes at once, within the caller's frame.
	/// </summary>
	protected void StartPreLoad()
	{
		PreLoadComplete();
	}

	protected virtual void PreLoadComplete()
	{
	}

	protected virtual void OnDestroy()
	{
	}
}
