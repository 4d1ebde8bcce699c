/*
 * After the loading screen is removed, shows the current level's scene lock and starts _scene's
 * game from that call's callback.
 */
using UnityEngine;

public class L5PageManager : GamePageManager {

    public L5MedicContent _scene;

    protected override void Init()
    {
    }

    protected override void OnLoadingRemoved()
    {
            ShowSceneLock(GameData.Instance.CurrentLevelId, ()=> {
                this._scene.beganGame();
            });
    }
    protected override void OnUnlockContents()
    {
    }
    protected override void OnUnlockLevels()
    {

    }

}
