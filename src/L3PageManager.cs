/*
 * After the loading screen is removed, shows the current level's scene lock and then starts the
 * scene through beganGame.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class L3PageManager : GamePageManager
{
	public L3FilmContent _scene;

	protected override void Init()
	{
	}

	protected override void OnLoadingRemoved()
	{
		ShowSceneLock(GameData.Instance.CurrentLevelId, () =>{
			_scene.beganGame ();
		});
	}
}
