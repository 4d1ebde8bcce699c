// Job 14: level 2, the spa.
using Bones2D;
using UnityEngine;
using Xunit;
using static Levels12;
using static MiniGames12;

public class Level2Tests : GameTest
{
    /// <summary>
    /// Both are set by Build; cloth is kept for the checks on the outfit at the start and end.
    /// </summary>
    L2SpaEtcScene content;
    MeshRenderer cloth;

    /// <summary>
    /// Builds level 2's scene: the model with cloth, targets, hair and paint surfaces; the spa UI
    /// with plate, second panel and Next; and seven plate tools wired to the content's handlers.
    /// </summary>
    void Build()
    {
        GameObject canvas = Roots(out GameObject root);
        GameObject model = new GameObject("model");
        model.transform.SetParent(root.transform);
        content = Scenes.Child(root, "L2Spa").AddComponent<L2SpaEtcScene>();
        Talk<L2CrezyTalk>(content.gameObject);
        content._isMainModel = model.AddComponent<Armature>();
        model.AddComponent<Animator>();
        cloth = Scenes.Child(model, "cloth").AddComponent<MeshRenderer>();
        // Cloth_s starts inactive, and the full run checks that it is still inactive at the end.
        Scenes.Child(cloth.gameObject, "Cloth_s").SetActive(false);
        content._mainCloth = new[] { cloth };
        content._eyelensSpr = Target(model, "eyeLens", 0, 2);
        content._shoseSpr = Target(model, "shoes", 0, -2);
        content._necklaceSpr = Target(model, "necklace", 0, 1);
        content._toothSpr = Target(model, "teeth", 0, 1.4f);
        content._backHair = Scenes.Child(model, "backHair").AddComponent<MeshRenderer>();
        Scenes.Child(content._backHair.gameObject, "hair").AddComponent<SpriteRenderer>();
        content._eyeShadowO = Scenes.Child(model, "shadowO").AddComponent<RenderTexturePainter>();
        content._eyeShadowC = Scenes.Child(model, "shadowC").AddComponent<RenderTexturePainter>();
        content._lips = Scenes.Child(model, "lips").AddComponent<RenderTexturePainter>();

        GameObject ui = Scenes.Child(canvas, "UI");
        L2SpaEtcUIManager spaUI = content._UICanver = ui.AddComponent<L2SpaEtcUIManager>();
        content.toolsPlate = spaUI.toolsPlate = At(ui, "tools", 0, -400).AddComponent<ToolsPlate>();
        content.secondTools = At(ui, "second", 0, -300).AddComponent<SecondTools>();
        content._BtnNext = At(ui, "btn_next", 450, -300).AddComponent<UIButtonDown>();
        content._BtnNext.transform.localScale = Vector3.zero;
        GameObject plate = content.toolsPlate.gameObject;

        BubbleTool brush = PlateTool<BubbleTool>(plate, "tool1", -600);
        // The brush's drag trigger point is the brush itself.
        brush.GetComponent<UGUIDrag>().triggerPos = brush.transform;
        GameObject bubble = new GameObject("bubble");
        // The bubble object is registered as a prefab and also used as the brush's only bubble
        // template.
        Prefab("DUG1001/bubble", bubble);
        brush.bubblePrefabs = new[] { bubble.transform };
        brush.maxCount = 4;
        brush.minDistance = 0.1f;
        brush.colliders = new[] { content._toothSpr.GetComponent<Collider2D>() };
        brush.onDragBeginEvent.AddListener(content.OnTool1Began);
        brush.onDragEndEvent.AddListener(content.OnTool1End);
        brush.onComplete.AddListener(() => content.OnTool1BubbleAddFinish(brush));

        AlphaChangeTool mask = PlateTool<AlphaChangeTool>(plate, "tool2", -400);
        // Hide mode works on a fully white dirt target, the opposite of the clear targets that
        // Show mode reveals.
        mask._UseType = AlphaChangeTool.HoverType.Hide;
        mask._hideSpeed = 1;
        SpriteRenderer dirt = Target(model, "dirt", 0, 1.8f);
        dirt.color = Color.white;
        mask.colliders = new[] { dirt.GetComponent<Collider2D>() };
        mask.OnfinishToolevent.AddListener(content.onTool2finish);

        L5DragTool comb = PlateTool<L5DragTool>(plate, "tool3", -200);
        comb.collidersContainer = Target(model, "hair", 0, 2.6f).transform;
        comb.OnHoverconfirmEvent.AddListener(content.onTool3finishOnce);
        // Both handlers run on the same confirm, in the order they were added.
        comb.OnHoverconfirmEvent.AddListener(content.onTool3hoveFinish);

        // Eye shadow paints two surfaces around y 2; lipstick paints the lips around y 1.2.
        Makeup(plate, "tool4", 0, "eyeshadow", 2, content._eyeShadowO, content._eyeShadowC);
        Makeup(plate, "tool5", 200, "lipstick", 1.2f, content._lips);

        L5DragTool dress = PlateTool<L5DragTool>(plate, "tool6", 400);
        dress.collidersContainer = Target(model, "body", 0, 0).transform;
        dress.OnHoverconfirmEvent.AddListener(content.onTool6Hover);
        // tool6_1 starts at zero scale and is rubbed only after the dress tool.
        AlphaChangeTool perfume = PlateTool<AlphaChangeTool>(plate, "tool6_1", 600);
        perfume.transform.localScale = Vector3.zero;
        perfume._UseType = AlphaChangeTool.HoverType.Show;
        perfume._hideSpeed = 1;
        perfume.colliders = new[] { Target(model, "scent", 1, 0.5f).GetComponent<Collider2D>() };
        perfume.onUpdateOnceEvent.AddListener(content.ontool6_1hover);
        perfume.OnfinishToolevent.AddListener(content.onTool6_1finish);

        new GameObject("PageManager").AddComponent<L2PageManager>()._scene = content;
    }

    /// <summary>
    /// Builds a paint tool with a 1x1 check area on the first painter's parent, e.g. "tool4Area"
    /// under the model, and a panel from "/L2Second" showing the shades icon set.
    /// </summary>
    void Makeup(GameObject plate, string name, float x, string shades, float y, params RenderTexturePainter[] painters)
    {
        MakePaintOnTool tool = PlateTool<MakePaintOnTool>(plate, name, x);
        GameObject area = At(painters[0].transform.parent.gameObject, name + "Area", 0, y);
        Box(area, 1, 1);
        tool.painterCanvas = painters;
        tool._checkers = area.AddComponent<PaintCompleteChecker>();
        // The checker uses a 4x4 grid and a 0.5 brush radius over the one-unit area.
        tool._checkers.gridSize = 4;
        tool._checkers.brushRadius = 0.5f;
        tool.colliders = area.transform;
        tool._2ndtoolname = shades;
        tool._2ndProfabname = "/L2Second";
        // Both paint tools share the same begin and end handlers.
        tool.onDragBeginEvent.AddListener(content.ontool4Began);
        tool.onDragEndEvent.AddListener(content.ontool4End);
        tool.onPaintOnceFinishEvt.AddListener(() => content.onToolsHover(tool));
    }

    /// <summary>
    /// Casts the named UI tool to T; a wrong T throws.
    /// </summary>
    T Tool<T>(string name) where T : BaseTool { return (T)content._UICanver.getTool(name); }

    Vector3 TargetOf(string name) { return Tool<CollisionTriggerTool>(name).collidersContainer.position; }

    void PaintAndChoose(string name)
    {
        Vector3 area = Tool<MakePaintOnTool>(name).colliders.position;
        // Drags from 0.5 left of the area's centre to 0.5 right of it, across its whole width,
        // then picks a shade.
        Pointer.Drag(Visible(Tool<MakePaintOnTool>(name)), area - Vector3.right * 0.5f, area + Vector3.right * 0.5f);
        Choose(content.secondTools);
    }

    void Start()
    {
        // Registers the hair mini-game and the panel's icons before the level loads.
        RegisterHair();
        RegisterPanel("/L2Second", "L2MakeUp", "eyeshadow", "lipstick");
        StartLevel(2, Build);
        RunUntil(() => Object.FindObjectOfType<L2CrezyTalk>() == null);
    }

    /// <summary>Bubbles on the teeth (tool1) and the face mask rubbed off (tool2).</summary>
    void Care()
    {
        Vector3 teeth = content._toothSpr.transform.position;
        // Strokes the brush 0.3 either side of the teeth, then rubs the mask at the dirt target.
        Rub(Tool<BubbleTool>("tool1"), teeth - Vector3.right * 0.3f, teeth + Vector3.right * 0.3f);
        Rub(Tool<AlphaChangeTool>("tool2"), Tool<AlphaChangeTool>("tool2").colliders[0].transform.position);
        Run(0.6f);
    }

    void OpenHair()
    {
        Pointer.Drag(Visible(Tool<L5DragTool>("tool3")), TargetOf("tool3"));
        Run(0.8f);
    }

    [Fact]
    public void SpaCareMakeupAndDressSaveShadeAndReturnToMap()
    {
        Start();
        // The start pose and the hidden cloth are checked once the crazy talk has ended.
        Assert.Equal("M1_酒吧6", content._isMainModel.animator.currentState);
        Assert.False(cloth.enabled);

        Care();
        OpenHair();
        PlayHair();
        Run(4f);
        PaintAndChoose("tool4");
        PaintAndChoose("tool5");
        Run(0.5f);
        // Next is tapped after both paint tools; the dress and perfume tools come after it.
        Pointer.Tap(content._BtnNext);
        Run(2f);
        Pointer.Drag(Visible(Tool<L5DragTool>("tool6")), TargetOf("tool6"));
        Run(1.5f);
        Rub(Tool<AlphaChangeTool>("tool6_1"), Tool<AlphaChangeTool>("tool6_1").colliders[0].transform.position);
        // Waits up to 15 seconds of game time for the finish particles.
        RunUntil(() => GameObject.Find("/Canvas/particles_finishlevel(Clone)") != null, 15);

        // The level ends with the teeth and back hair hidden and the cloth shown.
        Assert.False(content._toothSpr.enabled);
        Assert.False(content._backHair.enabled);
        Assert.True(cloth.enabled);
        Assert.False(cloth.transform.Find("Cloth_s").gameObject.activeSelf);
        // The shade picked in Choose is saved as 3 under "EyeShadow".
        Assert.Equal(3, DressData.Instance.getdata("EyeShadow"));
        RunUntil(() => ActiveScene == "Map", 10);
        AssertNoErrors();
        // After Restart only saved data is left for AssertSaved.
        Restart();
        AssertSaved(2);
    }

    /// <summary>With tools 1 and 2 done, the hair closed early leaves the comb unfinished and tools
    /// 4 and 5 masked, and the comb opens the hair again.</summary>
    [Fact]
    public void HairClosedEarlyLeavesTool3ToTryAgain()
    {
        Start();
        Care();
        OpenHair();
        Run(1f);
        // Closes the hair mini-game with its PopUp/Close button before it is finished.
        Pointer.Tap(Object.FindObjectOfType<HairMiniGame>().transform.Find("PopUp/Close"));
        Run(2f);
        Assert.Null(Object.FindObjectOfType<HairMiniGame>());
        // Closing early leaves the comb unfinished, the back hair shown and tool4 locked.
        Assert.False(Tool<BaseTool>("tool3").toolFinished);
        Assert.True(content._backHair.enabled);
        Assert.True(Tool<BaseTool>("tool4").transform.Find("Mask").gameObject.activeSelf);
        // Dragging the comb again must reopen the mini-game.
        OpenHair();
        Assert.NotNull(Object.FindObjectOfType<HairMiniGame>());
        AssertNoErrors();
    }
}
