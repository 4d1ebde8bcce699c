/*
 * Once loading is removed, shows the scene lock for the current level and starts the compete scene
 * after it.
 */
using DG.Tweening;
using UnityEngine;

public class L4PageManger : GamePageManager
{
    public L4CompeteContent _scene;

    protected override void Init()
    {

    }

    protected override void OnLoadingRemoved()
    {
		this.ShowSceneLock (GameData.Instance.CurrentLevelId, delegate {
            _scene.beganGame();
		});
	}
}
