/*
 * Base of the level pages. Start runs the preload, which ends in PreLoadComplete; the pages
 * override both. EVENT_REMOVE_LOADING is the Messenger event of the loading screen's removal.
 */
using UnityEngine;

public abstract class BasePageManager : MonoBehaviour
{
	public const string EVENT_REMOVE_LOADING = "event_remove_loading";

	protected virtual void Start()
	{
		StartPreLoad();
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
