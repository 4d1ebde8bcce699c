// Job 17: level 5, the medic, to the phone and the ending.
using Bones2D;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Levels12;
using static MiniGames12;

public class Level5Tests : GameTest
{
    /// <summary>
    /// Assigned in Build through StartLevel; the helpers below read it, so they are only usable
    /// after Start.
    /// </summary>
    L5MedicContent level;

    /// <summary>The level scene: the page; the content with the model, the targets, the face
    /// pack, the pajamas, the bowl, the phones and the crazy talk; the black cover and the level
    /// UI on /Canvas with tools 1-5.</summary>
    void Build()
    {
        GameObject canvas = Roots(out GameObject root);
        level = Scenes.Child(root, "L5Medic").AddComponent<L5MedicContent>();
        GameObject c = level.gameObject;
        level._isMainModel = Scenes.Child(c, "model").AddComponent<Armature>();
        level._isMainModel.gameObject.AddComponent<Animator>();
        Talk<L5CrezyTalk>(c);
        // Make-up and fever start fully opaque white; the Hide rubbers tool1_1 and tool3_1 are
        // aimed at them.
        SpriteRenderer makeup = Target(c, "makeup", 0, 2), fever = Target(c, "fever", 1.5f, 1.5f);
        makeup.color = fever.color = Color.white;
        // The water collider starts disabled; tool1 is a Show rubber aimed at the water's
        // SpriteRenderer.
        level._water = Target(c, "water", 0, 2).GetComponent<Collider2D>();
        level._water.enabled = false;
        GameObject pack = Scenes.Child(c, "facepack");
        // FacePackHide fades the pack sprite; the full play expects its alpha below 0.01 once the
        // face is treated.
        pack.AddComponent<FacePackHide>();
        level._facepackSpr = Scenes.Child(pack, "pack").AddComponent<SpriteRenderer>();
        MeshRenderer cloth = Scenes.Child(c, "cloth").AddComponent<MeshRenderer>();
        // The pajama sprite sits under the cloth MeshRenderer, and the full play expects that
        // renderer disabled after choosing on tool4.
        level._sleepCloth = new[] { Scenes.Child(cloth.gameObject, "pajama").AddComponent<SpriteRenderer>() };
        // The bowl is tool5's collider container; it must reach alpha 1 after the oil game and
        // stay at 0 if that game is closed early.
        level._bowlmain = Target(c, "bowl", 2.5f, -1);
        level._modelPhonePath = At(c, "phonePath", 1, 1).transform;
        level._deskPhone = At(c, "deskPhone", -3, -1).transform;
        // The desk phone's touch starts disabled, and its listener is onDeskPhoneTouch; the
        // closed-early test expects it still disabled.
        SpriteTouch touch = level._deskPhone.gameObject.AddComponent<SpriteTouch>();
        touch.enabled = false;
        touch.onTouch.AddListener(level.onDeskPhoneTouch);
        level._deskPhone.gameObject.AddComponent<Animator>();
        // The main phone starts hidden twice over: zero scale and inactive.
        level._phoneMain = Scenes.Child(c, "phoneMain").transform;
        level._phoneMain.localScale = Vector3.zero;
        level._phoneMain.gameObject.SetActive(false);
        // The black cover starts inactive; the full play waits for its Text to end with "next
        // game!".
        GameObject black = Scenes.Child(canvas, "BlackCover");
        black.SetActive(false);
        level._BlackCover = black.AddComponent<BlackCover>();
        Scenes.Child(black, "black").AddComponent<Image>();
        Scenes.Child(black, "Text").AddComponent<Text>();

        L5MedicUI ui = canvas.AddComponent<L5MedicUI>();
        level._UICanver = ui;
        // The main plate is shared by level and UI; the second tray, 100 pixels above it, is given
        // to the level only.
        level.toolsPlate = ui.toolsPlate = At(canvas, "tools", 0, -400).AddComponent<ToolsPlate>();
        level.secondTools = At(canvas, "second", 0, -300).AddComponent<SecondTools>();
        GameObject plate = level.toolsPlate.gameObject;
        Rubber(plate, "tool1_1", -600, makeup, AlphaChangeTool.HoverType.Hide).OnfinishToolevent.AddListener(level.ontool1_1AllFinish);
        // The water rubber is the one tool with begin and end listeners as well as a finish
        // listener.
        AlphaChangeTool wash = Rubber(plate, "tool1", -430, level._water.GetComponent<SpriteRenderer>(), AlphaChangeTool.HoverType.Show);
        wash.onDragBeginEvent.AddListener(level.ontool1Began);
        wash.onDragEndEvent.AddListener(level.ontool1End);
        wash.OnfinishToolevent.AddListener(level.ontool1AllFinish);
        // tool2 opens the /L5Second panel with the facepack icon over the face target.
        Second(plate, "tool2", -260, "facepack", Target(c, "face", 0, 1));
        Rubber(plate, "tool3_1", -90, fever, AlphaChangeTool.HoverType.Hide).OnfinishToolevent.AddListener(level.onTool3_1Finish);
        AlphaChangeTool cool = Rubber(plate, "tool3", 80, Target(c, "cool", -1.5f, 1.5f), AlphaChangeTool.HoverType.Show);
        cool.OnfinishToolevent.AddListener(level.onTool3Finish);
        // tool4 opens the same panel with the sleepcloth icon over the body target.
        Second(plate, "tool4", 250, "sleepcloth", Target(c, "body", 0, -1.5f));
        L5DragTool lunch = PlateTool<L5DragTool>(plate, "tool5", 420);
        lunch.collidersContainer = level._bowlmain.transform;
        lunch.OnHoverconfirmEvent.AddListener(level.onTool5Hover);
        // The two Show rubbers start at zero scale, as later tools are scaled in from zero.
        wash.transform.localScale = cool.transform.localScale = Vector3.zero;

        new GameObject("PageManager").AddComponent<L5PageManager>()._scene = level;
    }

    /// <summary>
    /// Builds a rubber on the plate at (x, 0) with the given hover type, _hideSpeed 1 and the
    /// target's own Collider2D as its only collider.
    /// </summary>
    static AlphaChangeTool Rubber(GameObject plate, string name, float x, SpriteRenderer target, AlphaChangeTool.HoverType type)
    {
        AlphaChangeTool tool = PlateTool<AlphaChangeTool>(plate, name, x);
        tool._UseType = type;
        tool._hideSpeed = 1;
        tool.colliders = new[] { target.GetComponent<Collider2D>() };
        return tool;
    }

    /// <summary>
    /// An instance method because its listener passes the built tool to level.onToolsHover, which
    /// reads the level field.
    /// </summary>
    void Second(GameObject plate, string name, float x, string icon, SpriteRenderer target)
    {
        DragHoverTool tool = PlateTool<DragHoverTool>(plate, name, x);
        tool.set2ndProfab("/L5Second");
        tool.set2ndIconName(icon);
        tool.collidersContainer = target.transform;
        tool.OnHoverconfirmEvent.AddListener(() => level.onToolsHover(tool));
    }

    CollisionTriggerTool Tool(string name) { return (CollisionTriggerTool)level._UICanver.getTool(name); }

    bool Masked(string name) { return Tool(name).transform.Find("Mask").gameObject.activeSelf; }

    /// <summary>
    /// Rubs the tool over its first collider: Rub doubles the point into p, p + (0.2, 0.1), p, p +
    /// (0.2, 0.1); then 2 s run.
    /// </summary>
    void RubOn(string name)
    {
        Vector3 p = Tool(name).colliders[0].transform.position;
        Rub(Tool(name), p, p);
        Run(2f);
    }

    /// <summary>
    /// Drags the tool to the position of its collider container.
    /// </summary>
    void Drop(string name) { Pointer.Drag(Tool(name), Tool(name).collidersContainer.position); }

    /// <summary>From the map's Play through the crazy talk to the tools shown.</summary>
    void Start()
    {
        MiniGames45.Register();
        // Registers the panel that tools 2 and 4 open, under the same /L5Second path and with the
        // two icon names Second sets.
        RegisterPanel("/L5Second", "L5Clean", "facepack", "sleepcloth");
        StartLevel(5, Build);
        RunUntil(() => Object.FindObjectOfType<L5CrezyTalk>() == null);
        Run(0.5f);
    }

    /// <summary>Tools 1 to 3: make-up off, water on, face pack chosen and left on, fever down.</summary>
    void TreatTheFace()
    {
        RubOn("tool1_1");
        RubOn("tool1");
        Drop("tool2");
        // After the face pack is chosen, 10.5 s run before fever is touched; the face pack test
        // alone runs 11 s for the fade.
        Choose(level.secondTools);
        Run(10.5f);
        RubOn("tool3_1");
        RubOn("tool3");
    }

    [Fact]
    public void MedicPlayedThroughPhoneAndEndingSavesProgressAndReturnsToMap()
    {
        Start();
        // Tools 4 and 5 start masked and are unmasked once the face is treated.
        Assert.True(Masked("tool4") && Masked("tool5"));
        TreatTheFace();
        // The packs are taken in hierarchy order: the second is locked and the third is not.
        CollisionClickTool[] packs = level.secondTools.GetComponentsInChildren<CollisionClickTool>();
        Assert.NotNull(packs[1].GetComponent<LockIcon>());
        Assert.Null(packs[2].GetComponent<LockIcon>());
        Assert.True(level._facepackSpr.color.a < 0.01f);
        Assert.False(Masked("tool4") || Masked("tool5"));
        Drop("tool4");
        Choose(level.secondTools);
        Assert.False(level._sleepCloth[0].transform.parent.GetComponent<MeshRenderer>().enabled);
        Drop("tool5");
        MiniGames45.PlayOil();
        Run(5f);
        Assert.Equal(1f, level._bowlmain.color.a);
        Assert.Equal("phoneShake", level._deskPhone.GetComponent<Animator>().currentState);

        // Tapping the phone leads to the ending; RunUntil is given 30 as its limit while waiting
        // for the teaser text.
        Pointer.Tap(level._deskPhone);
        Text teaser = level._BlackCover.transform.Find("Text").GetComponent<Text>();
        RunUntil(() => teaser.text.EndsWith("next game!"), 30);
        AssertBackOnMap(5);
        AssertNoErrors();
        Restart();
        AssertSaved(5);
    }

    /// <summary>The face pack fades and calls back also in a screen with no progress bar.</summary>
    [Fact]
    public void FacePackFadesAndCallsBackWithoutABar()
    {
        GameObject pack = new GameObject("facepack");
        FacePackHide hide = pack.AddComponent<FacePackHide>();
        SpriteRenderer spr = Scenes.Child(pack, "pack").AddComponent<SpriteRenderer>();
        spr.color = Color.white;
        // Counts callbacks, so the check below proves the callback ran exactly once.
        int called = 0;
        // One short run first, so the new component has had a frame before the fade starts.
        Run(0.1f);
        hide.startHideFacepack(() => called++);
        Run(11f);
        // After 11 s, the callback has run once, the pack is faded below 0.01 alpha and the
        // component has turned itself off.
        Assert.True(called == 1 && spr.color.a < 0.01f && !hide.enabled);
        AssertNoErrors();
    }

    /// <summary>Closing the oil game early leaves the bowl empty and the phone silent, and lunch
    /// can be made again.</summary>
    [Fact]
    public void OilClosedEarlyLeavesLunchUndoneAndItCanBeTriedAgain()
    {
        Start();
        TreatTheFace();
        Drop("tool4");
        Choose(level.secondTools);
        Drop("tool5");
        // One second is enough for the oil game to open, with no play.
        Run(1f);
        OilMiniGame game = Object.FindObjectOfType<OilMiniGame>();
        Pointer.Tap(game.transform.Find("PopUp/Close"));
        Run(3f);
        Assert.True(game == null);
        // Closed early, the bowl stays at alpha 0, tool5 is unfinished and the phone cannot be
        // touched.
        Assert.Equal(0f, level._bowlmain.color.a);
        Assert.False(Tool("tool5").toolFinished);
        Assert.False(level._deskPhone.GetComponent<SpriteTouch>().enabled);
        // A second drop on the bowl opens a fresh oil game.
        Drop("tool5");
        Assert.NotNull(Object.FindObjectOfType<OilMiniGame>());
        AssertNoErrors();
    }
}
