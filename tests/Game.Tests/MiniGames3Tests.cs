// Jobs 20, 21, 22, 26: the cotton, cup, cup paint and plaster mini games that level 3 opens.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static MiniGames12;

/// <summary>Level 3's pop-up prefabs (laid out in world units) and a player's way through each.</summary>
public static class MiniGames3
{
    /// <summary>The level scene's parts that the pop-ups reach, with the level UI on /Canvas.</summary>
    public static void Host()
    {
        // GameObject.Find("/Canvas") returns null when no root object of that name exists, so the
        // shared level host must be in place before the film UI is added here; the pop-ups are
        // built last.
        MiniGames12.Host();
        GameObject.Find("/Canvas").AddComponent<L3FilmUI>();
        Register();
    }

    /// <summary>
    /// Builds the four pop-ups and registers each under its path; the tests then open them through
    /// each game's ShowMiniGame.
    /// </summary>
    public static void Register()
    {
        RegisterCotton();
        RegisterPlaster();
        RegisterCup();
        RegisterCupPaint();
    }

    static GameObject Shell(string name, out GameObject panel, bool frontMaskOn = false)
    {
        GameObject root = new GameObject(name);
        // The root stays inactive while it is built, so in Unity the game component that the
        // caller adds next gets no Awake or OnEnable against a half-made tree.
        root.SetActive(false);
        root.AddComponent<Canvas>();
        Scenes.Child(root, "Mask").AddComponent<Image>();
        GameObject popUp = Scenes.Child(root, "PopUp");
        Scenes.Child(popUp, "Close").AddComponent<UIButtonDown>();
        // Only the cup pop-up passes true, so it is the one whose front mask starts shown.
        Scenes.Child(root, "frontMask").SetActive(frontMaskOn);
        // Every play piece goes under this panel, and Part looks pieces up under the same
        // PopUp/maskModel/Panel path.
        panel = Scenes.Child(Scenes.Child(popUp, "maskModel"), "Panel");
        return root;
    }

    static void RegisterCotton()
    {
        GameObject root = Shell("CottonMiniGame", out GameObject panel);
        CottonMiniGame game = root.AddComponent<CottonMiniGame>();
        // PlayCotton finds the cotton at holder/cotton under the panel, so the names here and
        // there must agree.
        AlphaImgChangeTool cotton = Tool<AlphaImgChangeTool>(At(panel, "holder", 4, 0), "cotton", 0, -3);
        // In ToolJobTests, Show fades an Image in; this pop-up rubs in Hide mode, and the test
        // expects a full rub of the dirt to report true.
        cotton._UseType = AlphaImgChangeTool.HoverType.Hide;
        // The dirt's 2 by 2 box is the cotton's one target, and PlayCotton drags the cotton to the
        // dirt's position.
        cotton.colliders = new Collider2D[] { Box(Img(panel, "dirt", 0, 1).gameObject, 2, 2) };
        cotton.OnfinishToolevent.AddListener(game.onCottonFinish);
        Prefab("DUG1001/prefab/CottonMiniGame", root);
    }

    static void RegisterPlaster()
    {
        GameObject root = Shell("PlasterMiniGame", out GameObject panel);
        PlasterMiniGame game = root.AddComponent<PlasterMiniGame>();
        GameObject plasters = Scenes.Child(panel, "Plasters"), back = Scenes.Child(panel, "Back");
        foreach (string side in new[] { "l", "r" })
        {
            // The left plaster sits at x -1.5 and the right one at 1.5; PlayPlaster folds each by
            // swiping it toward the middle.
            GameObject plaster = At(plasters, "plaster_" + side, side == "l" ? -1.5f : 1.5f, 0);
            PlasterFold fold = plaster.AddComponent<PlasterFold>();
            // The handler is named by a string, so renaming onPlaster on the game would not fail
            // the build here; the fold itself is passed as the argument.
            ArgCall.Wire(fold.onEnd, game, "onPlaster", fold);
            // ToUpper turns "l" into "L", which gives the Lcover and Rcover names that PlayPlaster
            // and the tests look up.
            PlasterCover cover = Scenes.Child(plaster, side.ToUpper() + "cover").AddComponent<PlasterCover>();
            ArgCall.Wire(cover.onEnd, game, "onPlasterCoverFinish", cover);
        }
        // Both back strips start squashed to zero width, and the full run expects each of them at
        // x scale 1.
        Scenes.Child(back, "plastb_1").transform.localScale = new Vector3(0, 1, 1);
        Scenes.Child(back, "plastb_2").transform.localScale = new Vector3(0, 1, 1);
        Scenes.Child(Scenes.Child(panel, "HandPath"), "Hand");
        Prefab("DUG1001/prefab/PlasterMiniGame", root);
    }

    static void RegisterCup()
    {
        GameObject root = Shell("CupMiniGame", out GameObject panel, true);
        CupMiniGame game = root.AddComponent<CupMiniGame>();
        for (int i = 1; i <= 6; i++)
        {
            // Cups sit 1.5 apart on y 2: i = 1 gives x -3.75 and i = 6 gives 3.75.
            float x = -3.75f + 1.5f * (i - 1);
            L5DragTool cup = Tool<L5DragTool>(panel, "cup" + i, x, 2);
            // Each cup's target container is its own 1 by 1 spot at the cup's x; the test expects
            // cup1 to end at (-3.75, 2, 0).
            cup.collidersContainer = Box(At(panel, "spot" + i, x, 2), 1, 1).transform;
            // The cup is passed to onToolHoverd; the repeat-drag test expects a cup that is
            // already placed not to be counted a second time.
            ArgCall.Wire(cup.OnHoverconfirmEvent, game, "onToolHoverd", cup);
        }
        Prefab("DUG1001/prefab/CupMiniGame", root);
    }

    static void RegisterCupPaint()
    {
        GameObject root = Shell("CupPaintMiniGame", out GameObject panel);
        // Close gets an Image so the game can swap in _closeBtnDoneSpr, and the test compares
        // close.sprite against that sprite.
        root.transform.Find("PopUp/Close").gameObject.AddComponent<Image>();
        CupPaintMiniGame game = root.AddComponent<CupPaintMiniGame>();
        // A blank 2 by 2 sprite whose only use here is its identity in that comparison.
        game._closeBtnDoneSpr = Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), Vector2.zero);
        RenderTexturePainter painter = Scenes.Child(panel, "cup").AddComponent<RenderTexturePainter>();
        // Two pens, pen0 at x -3 and pen1 at x -2; the test expects pen1 to carry a LockIcon and
        // pen0 not, so PlayCupPaint draws with pen0.
        for (int i = 0; i < 2; i++)
        {
            LinePaintTool pen = Tool<LinePaintTool>(panel, "pen" + i, -3 + i, -3);
            pen.painterCanvas = painter;
            pen.PenColor = Color.red;
            pen.onDragEndEvent.AddListener(game.onToolend);
        }
        ScribbleCleanTool eraser = Tool<ScribbleCleanTool>(panel, "eraser", 3, -3);
        // The eraser starts at zero scale; PlayCupPaint still drags it, after a 0.8 s wait.
        eraser.transform.localScale = Vector3.zero;
        // The pens and the eraser share one painter, so erasing acts on the line the pen drew.
        eraser.painterCanvas = new[] { painter };
        Prefab("DUG1001/prefab/CupPaintMiniGame", root);
    }

    /// <summary>
    /// The path is taken relative to the panel; Transform.Find gives null for a missing part, and
    /// the caller's .position or .gameObject then throws.
    /// </summary>
    static Transform Part(Component game, string path) { return game.transform.Find("PopUp/maskModel/Panel/" + path); }

    /// <summary>Waits for the cotton to slide in, then rubs the dirt until it is gone.</summary>
    public static void PlayCotton(CottonMiniGame game)
    {
        EngineLoop.Run(1.3f);
        Vector3 dirt = Part(game, "dirt").position;
        // Both path points are the dirt's position, so the cotton is taken straight to the dirt
        // for the rub.
        Rub(Part(game, "holder/cotton"), dirt, dirt);
        // This wait covers the close; the test then expects the pop-up destroyed.
        EngineLoop.Run(2.5f);
    }

    public static void Swipe(Transform t, float dx)
    {
        // dx is in world units from the object's current position, covered in Pointer.Drag's
        // default 8 frames.
        Pointer.Drag(t.gameObject, t.position + new Vector3(dx, 0, 0));
    }

    /// <summary>Peels both covers, waits for the hand, folds both plasters.</summary>
    public static void PlayPlaster(PlasterMiniGame game)
    {
        EngineLoop.Run(0.6f);
        // Covers peel outward, the left one left and the right one right; a swipe the wrong way or
        // too short does not count.
        Swipe(Part(game, "Plasters/plaster_l/Lcover"), -1);
        Swipe(Part(game, "Plasters/plaster_r/Rcover"), 1);
        EngineLoop.Run(2f);
        // Folds go inward and only after both peels; a plaster swiped while its cover is on keeps
        // x scale 1.
        Swipe(Part(game, "Plasters/plaster_l"), 1);
        Swipe(Part(game, "Plasters/plaster_r"), -1);
        EngineLoop.Run(3f);
    }

    public static void PutCup(CupMiniGame game, int i)
    {
        Pointer.Drag(Part(game, "cup" + i).gameObject, Part(game, "spot" + i).position);
    }

    /// <summary>Waits for the cups to gather, then drags each back onto its spot.</summary>
    public static void PlayCup(CupMiniGame game)
    {
        // Waits out the 3.2 s in which the cups gather before any cup is dragged.
        EngineLoop.Run(3.2f);
        for (int i = 1; i <= 6; i++) PutCup(game, i);
        EngineLoop.Run(2.5f);
    }

    /// <summary>Draws a line through the cup's middle, rubs out its right end, presses Done.</summary>
    public static void PlayCupPaint(CupPaintMiniGame game)
    {
        EngineLoop.Run(0.6f);
        // Only pen0 is free at the start; its line runs from x -0.5 to 0.5 across the cup's
        // middle.
        Pointer.Drag(Part(game, "pen0").gameObject, new Vector3(-0.5f, 0, 0), new Vector3(0.5f, 0, 0));
        EngineLoop.Run(0.8f);
        // The eraser goes to x 0.5, the line's right end, which the test later expects transparent
        // at pixel 178, 128.
        Pointer.Drag(Part(game, "eraser").gameObject, new Vector3(0.5f, 0, 0));
        // Tapping Close at the end hands the painting over through the callback.
        Pointer.Tap(game.transform.Find("PopUp/Close"));
        EngineLoop.Run(1f);
    }
}

public class MiniGames3Tests : GameTest
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each Fact runs against a freshly built host.
    /// </summary>
    public MiniGames3Tests() { MiniGames3.Host(); }

    [Fact]
    public void CottonRubbedCleanReportsTrue()
    {
        List<bool> results = new List<bool>();
        CottonMiniGame game = CottonMiniGame.ShowMiniGame().GetComponent<CottonMiniGame>();
        // Each reported bool is appended, so the assert checks both the value and that it came
        // exactly once.
        game._CallBack = results.Add;
        MiniGames3.PlayCotton(game);
        Assert.Equal(new[] { true }, results);
        // Unity's == treats a destroyed object as null, so this checks that the pop-up destroyed
        // itself after reporting.
        Assert.True(game == null);
        // Closed by two fingers pressing at once, it reports once.
        game = CottonMiniGame.ShowMiniGame().GetComponent<CottonMiniGame>();
        game._CallBack = results.Add;
        Run(0.6f);
        UIButtonDown close = game.transform.Find("PopUp/Close").GetComponent<UIButtonDown>();
        // Two presses in the same frame, as from two fingers; only one false is expected.
        close.OnPointerDown(null);
        close.OnPointerDown(null);
        Run(1f);
        // The true comes from the first run, and the second run adds a single false.
        Assert.Equal(new[] { true, false }, results);
        AssertNoErrors();
    }

    [Fact]
    public void PlasterPeeledAndFoldedReportsTrue()
    {
        List<bool> results = new List<bool>();
        PlasterMiniGame game = PlasterMiniGame.ShowMiniGame().GetComponent<PlasterMiniGame>();
        game._CallBack = results.Add;
        Transform back = game.transform.Find("PopUp/maskModel/Panel/Back");
        // Registration set both backs to x scale 0, and the full run should widen each to 1.
        Transform[] backs = { back.Find("plastb_1"), back.Find("plastb_2") };
        MiniGames3.PlayPlaster(game);
        Assert.Equal(new[] { true }, results);
        Assert.All(backs, b => Assert.Equal(1f, b.localScale.x, 3));
        Assert.True(game == null);
        // Opened again, a plaster does not fold before its cover is peeled.
        game = PlasterMiniGame.ShowMiniGame().GetComponent<PlasterMiniGame>();
        Run(0.6f);
        Transform plaster = game.transform.Find("PopUp/maskModel/Panel/Plasters/plaster_l");
        // Swipes the left plaster inward with its cover still on; the 1.5 s wait gives any fold
        // time to play out before the scale check.
        MiniGames3.Swipe(plaster, 1);
        Run(1.5f);
        Assert.Equal(1f, plaster.localScale.x, 3);
        AssertNoErrors();
    }

    [Fact]
    public void PlasterClosedBeforeTheEndReportsFalse()
    {
        List<bool> results = new List<bool>();
        PlasterMiniGame game = PlasterMiniGame.ShowMiniGame().GetComponent<PlasterMiniGame>();
        game._CallBack = results.Add;
        Run(0.6f);
        // Only the left cover is peeled before Close, so the game ends unfinished with one false.
        MiniGames3.Swipe(game.transform.Find("PopUp/maskModel/Panel/Plasters/plaster_l/Lcover"), -1);
        Run(1.5f);
        Pointer.Tap(game.transform.Find("PopUp/Close"));
        Run(1f);
        Assert.Equal(new[] { false }, results);
        Assert.True(game == null);
        AssertNoErrors();
    }

    [Fact]
    public void CupsPutBackReportTrue()
    {
        List<bool> results = new List<bool>();
        CupMiniGame game = CupMiniGame.ShowMiniGame().GetComponent<CupMiniGame>();
        game._CallBack = results.Add;
        Transform cup1 = game.transform.Find("PopUp/maskModel/Panel/cup1");
        MiniGames3.PlayCup(game);
        Assert.Equal(new[] { true }, results);
        Assert.Equal(new Vector3(-3.75f, 2, 0), cup1.localPosition);
        Assert.True(game == null);
        AssertNoErrors();
    }

    [Fact]
    public void CupPaintedHandsOverThePainting()
    {
        List<Texture2D> results = new List<Texture2D>();
        CupPaintMiniGame game = CupPaintMiniGame.ShowMiniGame().GetComponent<CupPaintMiniGame>();
        // The callback receives the painter, and only its renderTexture is kept.
        game._CallBack = p => results.Add(p.renderTexture);
        Transform panel = game.transform.Find("PopUp/maskModel/Panel");
        Image close = game.transform.Find("PopUp/Close").GetComponent<Image>();
        Run(0.3f);
        Assert.NotNull(panel.Find("pen1").GetComponent<LockIcon>());
        Assert.Null(panel.Find("pen0").GetComponent<LockIcon>());
        MiniGames3.PlayCupPaint(game);
        Assert.Single(results);
        // Pixel 128, 128 lies on the pen's line and stays red; 178, 128 lies toward the right end,
        // where the eraser was dragged, and is cleared.
        Assert.Equal(Color.red, results[0].GetPixel(128, 128));
        Assert.Equal(0f, results[0].GetPixel(178, 128).a);
        Assert.Same(game._closeBtnDoneSpr, close.sprite);
        Assert.True(game == null);
        AssertNoErrors();
    }

    [Fact]
    public void CoverPeelsOnlyOnASwipeOver50PixelsItsOwnWay()
    {
        PlasterMiniGame game = PlasterMiniGame.ShowMiniGame().GetComponent<PlasterMiniGame>();
        Run(0.6f);
        Transform plasters = game.transform.Find("PopUp/maskModel/Panel/Plasters");
        Transform lcover = plasters.Find("plaster_l/Lcover"), rcover = plasters.Find("plaster_r/Rcover");
        // lcover +1 goes the wrong way, -0.6 is too short, and rcover -1 goes the wrong way, so
        // both covers must still exist after the wait.
        MiniGames3.Swipe(lcover, 1);
        MiniGames3.Swipe(lcover, -0.6f);
        MiniGames3.Swipe(rcover, -1);
        Run(1.5f);
        Assert.True(lcover != null && rcover != null);
        // Under this camera, a swipe of -0.7 world units is long enough, so the left cover is
        // peeled and destroyed.
        MiniGames3.Swipe(lcover, -0.7f);
        Run(1.5f);
        Assert.True(lcover == null);
        AssertNoErrors();
    }

    [Fact]
    public void PlacedCupDraggedAgainIsNotCountedTwice()
    {
        List<bool> results = new List<bool>();
        CupMiniGame game = CupMiniGame.ShowMiniGame().GetComponent<CupMiniGame>();
        game._CallBack = results.Add;
        Run(3.2f);
        Transform panel = game.transform.Find("PopUp/maskModel/Panel");
        // Five of the six cups are placed, so the game cannot finish yet.
        for (int i = 1; i <= 5; i++) MiniGames3.PutCup(game, i);
        Run(1f);
        // cup1 is dragged from the origin back onto spot1; no result is expected, so a cup that is
        // already placed is not counted again.
        Pointer.Drag(panel.Find("cup1").gameObject, Vector3.zero, panel.Find("spot1").position);
        Run(2.5f);
        Assert.Empty(results);
        // Only the sixth cup finishes the game, with a single true.
        MiniGames3.PutCup(game, 6);
        Run(2.5f);
        Assert.Equal(new[] { true }, results);
        AssertNoErrors();
    }
}
