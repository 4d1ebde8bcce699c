/*
 * Extends the game page manager so that, once the loading screen is removed, it shows the scene
 * lock for the current level; its other hooks do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LevelManager : GamePageManager
{
	public UIController uiController;
	// Use this for initialization
	protected override void Start()
	{
		base.Start();
		
	}

	protected override void Init()
	{
	}

	protected override void OnLoadingRemoved()
	{
		// The completion callback is empty, so nothing follows once the lock display ends.
		ShowSceneLock(GameData.Instance.CurrentLevelId, delegate() { });
	}

	protected override void OnUnlockContents()
	{
	}

	protected override void OnUnlockLevels()
	{
	}
}
