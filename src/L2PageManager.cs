
/// <summary>
/// Page manager that, after loading is removed, shows the scene lock for the current level and then
/// starts _scene's game.
/// </summary>
public class L2PageManager : GamePageManager
{
    public L2SpaEtcScene _scene;
    public L2SpaEtcUIManager _ui;

	public L2PageManager() : base()
	{
	}

    protected override void Init()
    {
    }

    protected override void OnLoadingRemoved()
    {
        ShowSceneLock(GameData.Instance.CurrentLevelId, delegate
        {
            _scene.beganGame();
        });
    }
}
