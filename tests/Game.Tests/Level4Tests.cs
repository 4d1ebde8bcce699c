// Job 16: level 4, the dinner.
using Bones2D;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Levels12;
using static MiniGames12;

public class Level4Tests : GameTest
{
    /// <summary>
    /// Assigned in Build, which Start hands to StartLevel; every helper below reads it, so they are
    /// only usable once Start has run.
    /// </summary>
    L4CompeteContent level;

    /// <summary>The level scene: the page; the content with the two models, the bar, the body
    /// and sock, the targets and the crazy talk; the level UI on /Canvas with tools 1-5 and the
    /// second tray.</summary>
    void Build()
    {
        // Roots hands back the canvas and, through the out parameter, the root: the level content
        // is built under root and the tools UI under the canvas.
        GameObject canvas = Roots(out GameObject root);
        level = Scenes.Child(root, "L4Compete").AddComponent<L4CompeteContent>();
        GameObject c = level.gameObject;
        // Both models get an Armature plus an Animator; the first test ends by checking that
        // _ezModel has been moved under _ezPath.
        level._ezModel = Scenes.Child(c, "ez").AddComponent<Armature>();
        level._isMainModel = Scenes.Child(c, "model").AddComponent<Armature>();
        level._ezModel.gameObject.AddComponent<Animator>();
        level._isMainModel.gameObject.AddComponent<Animator>();
        // ezPath sits under bar, and this transform is the parent the first test expects _ezModel
        // to have after the dialogs.
        level._ezPath = Scenes.Child(Scenes.Child(c, "bar"), "ezPath").transform;
        MeshRenderer body = Scenes.Child(c, "body").AddComponent<MeshRenderer>();
        Scenes.Child(body.gameObject, "bathCloth").AddComponent<SpriteRenderer>();
        // _changeBodys holds only this body; the first test expects its renderer to be enabled
        // after tool4.
        level._changeBodys = new[] { body };
        level._sockSpr = Scenes.Child(c, "sock").AddComponent<SpriteRenderer>();
        // The hair target at (0, 1.5) serves as the wash tool's only collider and as the point the
        // hair tools are held over, after Zoomed.
        level._hairTemp = Target(c, "hair", 0, 1.5f);
        // The 0.6 by 0.6 wet box sits on the same spot as the hair and is the dryer's target; feet
        // at (-1.5, -2.5) is shared by tool2_1 and the spray.
        Collider2D wet = Box(At(c, "wet", 0, 1.5f), 0.6f, 0.6f), feet = Target(c, "feet", -1.5f, -2.5f).GetComponent<Collider2D>();
        // Start waits until no L4CrezyTalk is left before the tools are used.
        Talk<L4CrezyTalk>(c);

        L4CompeteUI ui = canvas.AddComponent<L4CompeteUI>();
        level._UICanver = ui;
        // The chained assignments make the level and the UI hold the same plate; the main plate
        // sits 400 canvas pixels below centre and the second tray 400 above.
        level.toolsPlate = ui.toolsPlate = At(canvas, "tools", 0, -400).AddComponent<ToolsPlate>();
        ui.toolsPlate2nd = level.secondTools = At(canvas, "second", 0, 400).AddComponent<SecondTools>();
        // The first test expects extra1 without a LockIcon and extra2 with one.
        Tool<L4DragTool>(level.secondTools.gameObject, "extra1", -100, 0);
        Tool<L4DragTool>(level.secondTools.gameObject, "extra2", 100, 0);
        level._shineWhite = Scenes.Child(canvas, "shineWhite").AddComponent<Image>();
        GameObject plate = level.toolsPlate.gameObject;

        BubbleTool wash = Tool<BubbleTool>(plate, "tool1_2", -600, 0);
        wash.GetComponent<UGUIDrag>().triggerPos = wash.transform;
        // The bubble object is registered under this path so the wash tool can spawn copies of it.
        GameObject bubble = new GameObject("bubble");
        Prefab("DUG1001/bubble", bubble);
        wash.bubblePrefabs = new[] { bubble.transform };
        // maxCount 3 matches the first test, which expects exactly three bubbles on the rinse tool
        // after washing.
        wash.maxCount = 3;
        wash.minDistance = 0.1f;
        // The wash tool reacts only over the hair collider.
        wash.colliders = new Collider2D[] { level._hairTemp.GetComponent<Collider2D>() };
        wash.onCountChange.AddListener(() => level.onTool1_2BubbleAdd(wash));
        wash.onComplete.AddListener(() => level.onTool1_2BubbleFinish(wash));
        BubbleRemoveTool rinse = Tool<BubbleRemoveTool>(plate, "tool1_1", -430, 0);
        rinse.onComplete.AddListener(() => level.onBubbleRemoveFinish(rinse));
        T1DragCheck dryer = Dryer(plate, "tool1", -260, wet);
        dryer.onFinishOnceEvent.AddListener(() => level.onTool1DryerHair(dryer));
        dryer.onAllFinishEvent.AddListener(level.onTool1AllFinish);
        // Each loop pass captures its own tool variable, so each of the three drag-begin listeners
        // passes its own tool to onTool1_2Began.
        foreach (CollisionTriggerTool tool in new CollisionTriggerTool[] { wash, rinse, dryer })
            tool.onDragBeginEvent.AddListener(() => level.onTool1_2Began(tool));

        // Drop returns the L4DragTool, so its hover-confirm listener can be chained on the same
        // line.
        Drop(plate, "tool2_1", -90, feet).OnHoverconfirmEvent.AddListener(level.onTool2_1Hover);
        // The spray is built with the Dryer helper, so it is a T1DragCheck with _perRate 1 aimed
        // at the feet.
        T1DragCheck spray = Dryer(plate, "tool2", 80, feet);
        spray.onFinishOnceEvent.AddListener(level.onTool2Hover);
        spray.onAllFinishEvent.AddListener(level.onTool2Finish);
        // The foot target at (1.5, -2.5) is where the first test drops tool3 for the sock game.
        Drop(plate, "tool3", 250, Target(c, "foot", 1.5f, -2.5f).GetComponent<Collider2D>()).OnHoverconfirmEvent.AddListener(level.onTool3Hover);
        // The uniform target sits at the origin, and the first test drops tool4 at Vector3.zero to
        // hit it.
        Drop(plate, "tool4", 420, Target(c, "uniform", 0, 0).GetComponent<Collider2D>()).OnHoverconfirmEvent.AddListener(level.OnTool4Hover);
        // The clip tool has two targets, boxes at x -2 and x 2; the second test expects the first
        // box to open its game mirrored (Panel scale.x -1) and the second unmirrored (1).
        L4DragTool clip = Drop(plate, "tool5", 590, Target(c, "clipBox_1", -2, 0.5f).GetComponent<Collider2D>(), Target(c, "clipBox_2", 2, 0.5f).GetComponent<Collider2D>());
        clip._isEnableCol = true;
        clip.OnHoverconfirmEvent.AddListener(() => level.OnTool5Hover(clip));
        // Rinse, dryer and spray start at zero scale, as tools that come later are scaled in from
        // zero.
        rinse.transform.localScale = dryer.transform.localScale = spray.transform.localScale = Vector3.zero;

        // The page manager is made last, once the level it points at is fully wired.
        new GameObject("PageManager").AddComponent<L4PageManger>()._scene = level;
    }

    /// <summary>
    /// Builds a drag-check tool on the plate at (x, 0) with _perRate 1 and the single given target.
    /// </summary>
    static T1DragCheck Dryer(GameObject plate, string name, float x, Collider2D target)
    {
        T1DragCheck tool = Tool<T1DragCheck>(plate, name, x, 0);
        tool._perRate = 1;
        tool.colliders = new[] { target };
        return tool;
    }

    /// <summary>
    /// Builds a drop tool on the plate at (x, 0) whose colliders are all the given targets, one or
    /// more.
    /// </summary>
    static L4DragTool Drop(GameObject plate, string name, float x, params Collider2D[] targets)
    {
        L4DragTool tool = Tool<L4DragTool>(plate, name, x, 0);
        tool.colliders = targets;
        return tool;
    }

    /// <summary>From the map's Play through the crazy talk to the tools shown.</summary>
    void Start()
    {
        // The later mini games must be registered before the level starts, as tools 2_1, 3 and 5
        // open them.
        MiniGames45.Register();
        StartLevel(4, Build);
        // Waits for the crazy talk to be gone, then runs half a second more so the tools can come
        // in.
        RunUntil(() => Object.FindObjectOfType<L4CrezyTalk>() == null);
        Run(0.5f);
    }

    /// <summary>
    /// Casts the UI's tool5 to L4DragTool; the cast throws if that tool is of another type.
    /// </summary>
    L4DragTool Clip { get { return (L4DragTool)level._UICanver.getTool("tool5"); } }

    GameObject Go(string name) { return level._UICanver.getTool(name).gameObject; }

    /// <summary>Where a point of the content is while the hair tools zoom it in.</summary>
    Vector3 Zoomed(Vector3 p) { return new Vector3(p.x * 1.3f, p.y * 1.3f - 2, 0); }

    /// <summary>Rubs the tool to and fro over the point for a second.</summary>
    void Hold(string tool, Vector3 p)
    {
        // The drag goes p, p + d, p − d, p + d, a short back-and-forth of 0.35 across and 0.1 up,
        // then 2.5 s of frames run.
        Vector3 d = new Vector3(0.35f, 0.1f, 0);
        Pointer.Drag(Go(tool), 16, p, p + d, p - d, p + d);
        Run(2.5f);
    }

    /// <summary>
    /// Drags the clip tool to the world position of the given box.
    /// </summary>
    void DropOn(Collider2D target) { Pointer.Drag(Clip.gameObject, target.transform.position); }

    [Fact]
    public void DinnerPlayedThroughBarDialogSavesProgressAndReturnsToMap()
    {
        Start();
        // At the start, extra1 on the second tray is unlocked and extra2 is locked.
        Assert.Null(Go("extra1").GetComponent<LockIcon>());
        Assert.NotNull(Go("extra2").GetComponent<LockIcon>());
        Hold("tool1_2", Zoomed(level._hairTemp.transform.position));
        // Reads the three spawned bubbles from the rinse tool's _bubble list and zooms their
        // positions, as the hair is still zoomed in while rinsing.
        Vector3[] bubbles = level._UICanver.getTool("tool1_1").GetComponent<BubbleRemoveTool>()._bubble.ConvertAll(b => Zoomed(b.position)).ToArray();
        Assert.Equal(3, bubbles.Length);
        Pointer.Drag(Go("tool1_1"), 30, bubbles);
        Run(2.5f);
        Hold("tool1", Zoomed(level._hairTemp.transform.position));
        // The feet target is found by its full scene path under /Content.
        Vector3 feet = GameObject.Find("/Content/L4Compete/feet").transform.position;
        // Dropping tool2_1 on the feet opens the smelly game, which PlaySmelly plays through.
        Pointer.Drag(Go("tool2_1"), feet);
        MiniGames45.PlaySmelly();
        Run(4f);
        Hold("tool2", feet);
        Pointer.Drag(Go("tool3"), GameObject.Find("/Content/L4Compete/foot").transform.position);
        MiniGames45.PlaySock();
        Run(3f);
        // The sock game leaves the sock shown; tool4 on the uniform then hides it and enables the
        // body renderer.
        Assert.True(level._sockSpr.enabled);
        Pointer.Drag(Go("tool4"), Vector3.zero);
        Run(1f);
        Assert.False(level._sockSpr.enabled);
        Assert.True(level._changeBodys[0].enabled);
        // Each clip box is dropped on in turn and its clip game played through; both are needed.
        foreach (Collider2D box in Clip.colliders)
        {
            DropOn(box);
            MiniGames45.PlayClip();
            Run(3f);
        }
        DialogsToTheEnd();

        // After the closing dialogs, the ez model has been moved onto the bar's path.
        Assert.Equal(level._ezPath, level._ezModel.transform.parent);
        AssertBackOnMap(4);
        AssertNoErrors();
        // Restart checks that level 4's progress outlives a restart.
        Restart();
        AssertSaved(4);
    }

    /// <summary>Closing the clip game early turns its box back on; one clipped hand is not
    /// enough; each box mirrors the hand its own way.</summary>
    [Fact]
    public void ClipClosedEarlyCanBeTriedAgainAndNeedsBothHands()
    {
        Start();
        // Dropping on the first box opens the clip game with its panel mirrored (scale.x −1).
        DropOn(Clip.colliders[0]);
        Run(0.6f);
        ClipMiniGame game = Object.FindObjectOfType<ClipMiniGame>();
        Assert.Equal(-1f, game.transform.Find("PopUp/maskModel/Panel").localScale.x);
        // Closing early destroys the game, which Unity's == then reports as null, and turns the
        // first box's collider back on.
        Pointer.Tap(game.transform.Find("PopUp/Close"));
        Run(1.5f);
        Assert.True(game == null);
        Assert.True(Clip.colliders[0].enabled);
        DropOn(Clip.colliders[0]);
        // Playing it through turns that box's collider off, but the tool is still not finished
        // with only one hand clipped.
        MiniGames45.PlayClip();
        Run(3f);
        Assert.False(Clip.colliders[0].enabled);
        Assert.False(Clip.toolFinished);
        DropOn(Clip.colliders[1]);
        Run(0.6f);
        // The second box opens the same game unmirrored, with scale.x 1.
        Assert.Equal(1f, Object.FindObjectOfType<ClipMiniGame>().transform.Find("PopUp/maskModel/Panel").localScale.x);
        AssertNoErrors();
    }
}
