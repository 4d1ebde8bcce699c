// Job 15: level 3, the film set.
using Bones2D;
using Spine.Unity;
using UnityEngine;
using Xunit;
using static Levels12;
using static MiniGames12;

public class Level3Tests : GameTest
{
    /// <summary>
    /// Set by Build when the level scene is built.
    /// </summary>
    L3FilmContent level;

    /// <summary>The level scene: the page, the content with its models, glass, targets and crazy
    /// talk; the level UI on /Canvas with tools 1-5, the plate and Next.</summary>
    void Build()
    {
        GameObject canvas = Roots(out GameObject root);
        level = Scenes.Child(root, "L3Film").AddComponent<L3FilmContent>();
        GameObject film = level.gameObject;
        level._isMainModel = Scenes.Child(film, "model").AddComponent<Armature>();
        level._isMainModel.gameObject.AddComponent<Animator>();
        level._ezModel = Scenes.Child(film, "ez").AddComponent<SkeletonAnimation>();
        // The glass container is at film/Play/floor/glass, with its two pieces at x -0.5 and 0.5.
        GameObject glass = Scenes.Child(Scenes.Child(Scenes.Child(film, "Play"), "floor"), "glass");
        Target(glass, "glass1", -0.5f, 0);
        Target(glass, "glass2", 0.5f, 0);
        Transform hand = Target(film, "hand", -3, 2).transform, cup = Target(film, "cup", 0, 2).transform;
        Scenes.Child(cup.gameObject, "front").AddComponent<SpriteRenderer>();
        SpriteRenderer desk = Target(film, "deskCup", 3, 2);
        level._deskCupRender = desk.gameObject.AddComponent<RenderTexturePainter>();
        L3CrezyTalk talk = Talk<L3CrezyTalk>(film);
        Scenes.Child(talk.gameObject, "talk_3");
        Scenes.Child(talk.gameObject, "talk_4");

        L3FilmUI ui = canvas.AddComponent<L3FilmUI>();
        level._UICanver = ui;
        level.toolsPlate = ui.toolsPlate = At(canvas, "tools", 0, -400).AddComponent<ToolsPlate>();
        level.secondTools = At(canvas, "second", 0, -300).AddComponent<SecondTools>();
        level._BtnNext = At(canvas, "next", 450, -300).AddComponent<UIButtonDown>();
        level._BtnNext.transform.localScale = Vector3.zero;

        GameObject plate = level.toolsPlate.gameObject;
        CupCleanTool tool1 = PlateTool<CupCleanTool>(plate, "tool1", -400);
        // At the canvas's 0.01 scale the plate at (400, -100) lies at world (4, -1), the point
        // CatchGlass carries the glass to.
        tool1.plate = At(canvas, "plate", 400, -100).AddComponent<Plate>();
        Box(tool1.plate.gameObject, 150, 150);
        // Both sprite fields share one two-slot array with empty slots; cleanCount 2 matches the
        // two glass pieces.
        tool1.MoveingSprite = tool1.PlaceSprite = new Sprite[2];
        tool1.cleanCount = 2;
        tool1.collidersContainer = glass.transform;
        tool1.onDragBeginEvent.AddListener(level.onTool1Began);
        tool1.onDragEndEvent.AddListener(level.onTool1End);
        tool1.OnCatchSuccessEvent.AddListener(level.onCatchOne);
        tool1.onAllFinishEvent.AddListener(level.onCatchAll);
        // tool2 and tool3 both target the hand, tool4 the cup and tool5 the desk cup.
        Transform[] targets = { hand, hand, cup, desk.transform };
        UnityEngine.Events.UnityAction[] hovers = { level.onTool2Hover, level.onTool3Hover, level.onTool4Hover, level.onTool5Hover };
        for (int i = 0; i < 4; i++)
        {
            // The loop names the tools tool2 to tool5 and places them at x -200, 0, 200 and 400.
            L5DragTool tool = PlateTool<L5DragTool>(plate, "tool" + (i + 2), -200 + 200 * i);
            tool.collidersContainer = targets[i];
            tool.OnHoverconfirmEvent.AddListener(hovers[i]);
        }
        new GameObject("PageManager").AddComponent<L3PageManager>()._scene = level;
    }

    /// <summary>From the map's Play through the crazy talk and the dialogs to the tools shown.</summary>
    void Start()
    {
        MiniGames3.Register();
        StartLevel(3, Build);
        // Runs until tool2's Mask is active, the sign that the tools are shown after the talk and
        // dialogs.
        RunUntil(() => Locked("tool2"));
    }

    GameObject Tool(string name) { return level._UICanver.getTool(name).gameObject; }

    bool Locked(string name) { return Tool(name).transform.Find("Mask").gameObject.activeSelf; }

    /// <summary>Carries both glass pieces to the plate.</summary>
    void CatchGlass()
    {
        Vector3 plate = new Vector3(4, -1, 0), g1 = new Vector3(-0.6f, 0, 0), g2 = new Vector3(0.6f, 0, 0);
        // The path starts near the first piece, holds on the plate for six points, moves near the
        // second piece and holds on the plate again.
        Pointer.Drag(Tool("tool1"), g1, plate, plate, plate, plate, plate, plate, g2, g2, plate, plate, plate, plate, plate, plate);
        Run(1f);
    }

    T Hover<T>(string tool) where T : Component
    {
        // Drags the tool onto its target, then returns whatever mini-game of type T is in the
        // scene, or null if there is none.
        Pointer.Drag(Tool(tool), level._UICanver.getTool(tool).GetComponent<L5DragTool>().collidersContainer.position);
        return Object.FindObjectOfType<T>();
    }

    [Fact]
    public void FilmPlayedThroughSavesProgressAndReturnsToMap()
    {
        Start();
        CatchGlass();
        Assert.False(Locked("tool2"));
        MiniGames3.PlayCotton(Hover<CottonMiniGame>("tool2"));
        Run(1f);
        MiniGames3.PlayPlaster(Hover<PlasterMiniGame>("tool3"));
        Run(1f);
        MiniGames3.PlayCup(Hover<CupMiniGame>("tool4"));
        Run(1f);
        MiniGames3.PlayCupPaint(Hover<CupPaintMiniGame>("tool5"));
        // After painting, the centre pixel of the desk cup's render texture must be red.
        Assert.Equal(Color.red, level._deskCupRender.renderTexture.GetPixel(128, 128));

        Pointer.Tap(level._BtnNext);
        RunUntil(() => GameObject.Find("/Canvas/particles_finishlevel(Clone)") != null);
        AssertBackOnMap(3);
        AssertNoErrors();
        Restart();
        // Reloads saved data after the restart; finishing level 3 makes the highest completed
        // level 4.
        GameData.Instance.loadDatas();
        Assert.Equal(4, GameData.Instance.MaxCompleteLevel);
    }

    [Fact]
    public void CottonClosedEarlyLeavesTool3LockedAndTool2CanBeTriedAgain()
    {
        Start();
        CatchGlass();
        CottonMiniGame first = Hover<CottonMiniGame>("tool2");
        Run(1f);
        Pointer.Tap(first.transform.Find("PopUp/Close"));
        Run(2f);
        // Unity's == reports a destroyed object as null, so this checks that the mini-game was
        // destroyed.
        Assert.True(first == null);
        // Closing early keeps tool3 locked; finishing the cotton mini-game on the second try
        // unlocks it.
        Assert.True(Locked("tool3"));
        MiniGames3.PlayCotton(Hover<CottonMiniGame>("tool2"));
        Run(1f);
        Assert.False(Locked("tool3"));
        AssertNoErrors();
    }
}
