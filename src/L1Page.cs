
/// <summary>
/// Page manager that starts _scene's game once the current level's scene lock has been shown after
/// loading.
/// </summary>
public class L1Page : GamePageManager
{
    public L1CleanContent _scene;

	public L1Page() : base()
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
