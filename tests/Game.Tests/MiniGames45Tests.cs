// Jobs 19, 25, 27, 28: the clip, oil, smelly and sock mini games that levels 4 and 5 open.
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static MiniGames12;

/// <summary>Their prefab trees (canvas pixels) and a player's way through each.</summary>
public static class MiniGames45
{
    /// <summary>
    /// Builds and registers the clip, oil, smelly and sock pop-ups; the test class runs this after
    /// Host.
    /// </summary>
    public static void Register()
    {
        RegisterClip();
        RegisterOil();
        RegisterSmelly();
        RegisterSock();
    }

    /// <summary>Root Canvas and Mask, PopUp/Close, frontMask, the panel and the tool panel.</summary>
    static GameObject Shell(string name, out GameObject panel, out GameObject tools)
    {
        // Each slash path becomes nested children under one root; Part<T> later finds them
        // relative to PopUp.
        GameObject root = FlowScenes.Tree(name, "PopUp/Close", "PopUp/maskModel/Panel", "PopUp/GtoolPanel", "PopUp/flyPanel", "frontMask");
        // The tree is scaled by 0.01, so the pixel-sized offsets below come out small in the world
        // space where Pointer moves the finger.
        root.transform.localScale = Vector3.one * 0.01f;
        FlowScenes.At(root, "PopUp/Close").AddComponent<UIButtonDown>();
        // frontMask starts off, and the clip test expects it to be on after the nails are cut.
        FlowScenes.At(root, "frontMask").SetActive(false);
        panel = FlowScenes.At(root, "PopUp/maskModel/Panel");
        tools = FlowScenes.At(root, "PopUp/GtoolPanel");
        return root;
    }

    static void RegisterClip()
    {
        GameObject root = Shell("ClipMiniGame", out GameObject panel, out GameObject tools);
        ClipMiniGame game = root.AddComponent<ClipMiniGame>();
        GameObject nails = Scenes.Child(panel, "nails");
        // The nails sit at x -120, -40 and 40 (i * 80 - 120) on y 100, each with a 40 by 40 box
        // and an Image child.
        for (int i = 0; i < 3; i++) Scenes.Child(Box(At(nails, "nail" + i, i * 80 - 120, 100), 40, 40).gameObject, "Image");
        ClipTool clip = Tool<ClipTool>(tools, "clip", 300, -200);
        // The container is the nails parent, so all three nails are targets of the one clip, and
        // PlayClip passes over them in a single drag.
        clip.collidersContainer = nails.transform;
        clip.OnHoverFinishEvent.AddListener(game.ontoolFinish);
        Prefab("DUG1001/prefab/ClipMiniGame", root);
    }

    /// <summary>Oil poured into the pan, the match struck and held to the candle, the candle set
    /// on its holder.</summary>
    static void RegisterOil()
    {
        GameObject root = Shell("OilMiniGame", out GameObject panel, out GameObject tools);
        OilMiniGame game = root.AddComponent<OilMiniGame>();
        // The oil in the bottle starts at zero scale, and the oil test expects it at scale one
        // after play.
        Scenes.Child(Scenes.Child(panel, "bottle_c"), "Oil").transform.localScale = Vector3.zero;
        WaterPourTool oil = Tool<WaterPourTool>(Scenes.Child(tools, "OilToolPath"), "oil", 300, -200);
        Scenes.Child(oil.gameObject, "drops").AddComponent<ParticleSystem>();
        // The pan's box is the pour's only target.
        oil.colliders = new Collider2D[] { Box(At(panel, "pan", -250, -50), 150, 150) };
        ArgCall.Wire(oil.OnHoverconfirmEvent, game, "onOilToolHover", oil);
        TDragNoBackTool candle = Tool<TDragNoBackTool>(panel, "candle", 200, 0);
        // The candle's target is the holder's 100 by 100 box at (-250, 200).
        candle.collidersContainer = Box(At(panel, "holder", -250, 200), 100, 100).transform;
        candle.onDragBeginEvent.AddListener(game.onCandelDragBegan);
        candle.OnHoverconfirmEvent.AddListener(game.onCandleMoveFinish);
        MatchTwiceTool match = Tool<MatchTwiceTool>(Scenes.Child(tools, "MatchToolPath"), "match", 300, -200);
        Scenes.Child(match.gameObject, "Fire");
        match.collidersContainer = Box(At(tools, "matchBox", 0, -250), 100, 60).transform;
        // The wick is a child of the candle, so the match's candle target moves with the candle
        // wherever it is dragged.
        match._CandleBox = Box(At(candle.gameObject, "wick", 0, 50), 60, 60).transform;
        match._Candle = candle.transform;
        match.OnCatchSuccessEvent.AddListener(game.onMatchfinish);
        Prefab("DUG1001/prefab/OilMiniGame", root);
    }

    static void RegisterSmelly()
    {
        GameObject root = Shell("SmellyMiniGame", out GameObject panel, out GameObject tools);
        SmellyMiniGame game = root.AddComponent<SmellyMiniGame>();
        // _smOut starts at the panel's origin, and the smelly test reads its y after the counted
        // rolls.
        game._smOut = At(panel, "smOut", 0, 0).transform;
        SmellyRoll roll = At(panel, "roll", 0, 0).AddComponent<SmellyRoll>();
        Img(roll.gameObject, "smRoll_2", 0, 0);
        roll.onMoveRoll.AddListener(game.onRollS);
        // The cover sits at y -50; rolls made before it is swiped off do not count.
        RollCover cover = Img(panel, "cover", 0, -50).gameObject.AddComponent<RollCover>();
        cover.onEnd.AddListener(game.onRollCoverMoved);
        Prefab("DUG1001/prefab/SmellyMiniGame", root);
    }

    /// <summary>Three pairs of socks; the first pair carries the finger hints.</summary>
    static void RegisterSock()
    {
        GameObject root = Shell("SockMiniGame", out GameObject panel, out GameObject tools);
        root.AddComponent<SockMiniGame>();
        At(panel, "frame", 0, 200);
        for (int i = 0; i < 6; i++)
        {
            // The pair number is i / 2 + 1 and even i is the left sock: i = 0 gives 1_sockl and i
            // = 3 gives 2_sockr; x runs from -250 to 250 in steps of 100.
            GameObject sock = At(tools, (i / 2 + 1) + (i % 2 == 0 ? "_sockl" : "_sockr"), i * 100 - 250, -200);
            sock.AddComponent<UIButtonDown>();
            Img(sock, "Image", 0, 0);
            sock.AddComponent<SockLight>();
            // Only pair 1 (i = 0 and 1) gets finger tips.
            if (i < 2) sock.AddComponent<SockFingerTip>();
        }
        Prefab("DUG1001/prefab/SockMiniGame", root);
    }

    static Transform Part<T>(string path) where T : Component
    {
        // FindObjectOfType returns a single live object of T, so this needs just one such pop-up
        // open; paths are relative to PopUp, unlike MiniGames3's Part.
        return Object.FindObjectOfType<T>().transform.Find("PopUp/" + path);
    }

    public static void Swipe(Transform t, float dx, float dy)
    {
        Pointer.Drag(t.gameObject, t.position + new Vector3(dx, dy, 0));
    }

    /// <summary>Passes the clipper over every nail in one drag.</summary>
    public static void PlayClip()
    {
        EngineLoop.Run(0.6f);
        List<Vector3> nails = new List<Vector3>();
        // Nail positions are taken in child order, so the single drag runs left to right over
        // them.
        foreach (Transform nail in Part<ClipMiniGame>("maskModel/Panel/nails")) nails.Add(nail.position);
        Pointer.Drag(Part<ClipMiniGame>("GtoolPanel/clip").gameObject, nails.ToArray());
    }

    public static void PlayOil()
    {
        EngineLoop.Run(2.5f);
        // The pour waits 2.5 s from opening, then 8 s for the oil to fill.
        Pointer.Drag(Part<OilMiniGame>("GtoolPanel/OilToolPath/oil").gameObject, Part<OilMiniGame>("maskModel/Panel/pan").position);
        EngineLoop.Run(8f);
        Vector3 box = Part<OilMiniGame>("GtoolPanel/matchBox").position, wick = Part<OilMiniGame>("maskModel/Panel/candle/wick").position;
        // Each point is given twice, and Pointer.Drag spends 8 frames moving to each point, so the
        // finger stays 8 more frames on the box and then at the wick.
        Pointer.Drag(Part<OilMiniGame>("GtoolPanel/MatchToolPath/match").gameObject, box, box, wick, wick);
        EngineLoop.Run(1f);
        // The candle goes to its holder only after the match has lit it.
        Pointer.Drag(Part<OilMiniGame>("maskModel/Panel/candle").gameObject, Part<OilMiniGame>("maskModel/Panel/holder").position);
        EngineLoop.Run(2f);
    }

    /// <summary>Swipes the cover up, then the roll left three times.</summary>
    public static void PlaySmelly()
    {
        EngineLoop.Run(0.6f);
        Swipe(Part<SmellyMiniGame>("maskModel/Panel/cover"), 0, 1.5f);
        for (int i = 0; i < 3; i++)
        {
            EngineLoop.Run(0.7f);
            // Each roll is a leftward swipe of 1.5 world units, made 0.7 s after the last.
            Swipe(Part<SmellyMiniGame>("maskModel/Panel/roll"), -1.5f, 0);
        }
    }

    public static void Pair(string a, string b)
    {
        // Taps a and then b, then waits 1.5 s for the game to match the socks or send them back.
        Pointer.Tap(Part<SockMiniGame>("GtoolPanel/" + a));
        Pointer.Tap(Part<SockMiniGame>("GtoolPanel/" + b));
        EngineLoop.Run(1.5f);
    }

    public static void PlaySock()
    {
        EngineLoop.Run(0.6f);
        // Pair 2 is tapped right sock first and before pair 1, so neither the order within a pair
        // nor the order of pairs is fixed.
        Pair("2_sockr", "2_sockl");
        Pair("1_sockl", "1_sockr");
        Pair("3_sockl", "3_sockr");
    }
}

public class MiniGames45Tests : GameTest
{
    /// <summary>
    /// xUnit creates a new instance for each test, so results starts empty for every Fact.
    /// </summary>
    readonly List<bool> results = new List<bool>();

    public MiniGames45Tests()
    {
        Host();
        MiniGames45.Register();
    }

    /// <summary>
    /// The 2.5 s wait covers the close; then exactly one result is expected, and the pop-up must be
    /// destroyed.
    /// </summary>
    void AssertClosedWith(Component game, bool result)
    {
        Run(2.5f);
        Assert.Equal(new[] { result }, results);
        Assert.True(game == null);
        AssertNoErrors();
    }

    [Fact]
    public void ClipCutEveryNailReportsTrue()
    {
        ClipMiniGame game = ClipMiniGame.ShowMiniGame().GetComponent<ClipMiniGame>();
        game._CallBack = results.Add;
        MiniGames45.PlayClip();
        Assert.True(game.transform.Find("frontMask").gameObject.activeSelf);
        AssertClosedWith(game, true);
    }

    [Fact]
    public void OilPouredCandleLitAndMovedReportsTrue()
    {
        OilMiniGame game = OilMiniGame.ShowMiniGame().GetComponent<OilMiniGame>();
        game._CallBack = results.Add;
        Transform oil = game.transform.Find("PopUp/maskModel/Panel/bottle_c/Oil");
        MiniGames45.PlayOil();
        Assert.Equal(Vector3.one, oil.localScale);
        AssertClosedWith(game, true);
    }

    [Fact]
    public void SmellyCoverOffAndThreeRollsReportsTrue()
    {
        SmellyMiniGame game = SmellyMiniGame.ShowMiniGame().GetComponent<SmellyMiniGame>();
        game._CallBack = results.Add;
        MiniGames45.PlaySmelly();
        Assert.True(game.transform.Find("PopUp/maskModel/Panel/cover") == null);
        AssertClosedWith(game, true);
    }

    [Fact]
    public void SockEveryPairMatchedReportsTrue()
    {
        SockMiniGame game = SockMiniGame.ShowMiniGame().GetComponent<SockMiniGame>();
        game._CallBack = results.Add;
        MiniGames45.PlaySock();
        // All six socks end under flyPanel once every pair is matched.
        Assert.Equal(6, game.transform.Find("PopUp/flyPanel").childCount);
        AssertClosedWith(game, true);
    }

    /// <summary>Socks of other first characters both shrink back and stay to be paired.</summary>
    [Fact]
    public void SockMismatchShrinksBothBackAndTheGameGoesOn()
    {
        SockMiniGame game = SockMiniGame.ShowMiniGame().GetComponent<SockMiniGame>();
        game._CallBack = results.Add;
        Run(0.6f);
        Transform left = game.transform.Find("PopUp/GtoolPanel/1_sockl"), right = game.transform.Find("PopUp/GtoolPanel/2_sockr");
        MiniGames45.Pair("1_sockl", "2_sockr");
        Assert.Equal(Vector3.one, left.localScale);
        Assert.Equal(Vector3.one, right.localScale);
        // The mismatched right sock is still under GtoolPanel, ready to pair again, and PlaySock
        // then finishes the game.
        Assert.Equal("GtoolPanel", right.parent.name);
        MiniGames45.PlaySock();
        AssertClosedWith(game, true);
    }

    /// <summary>Rolls before the cover is off, rightward, or shorter than 50 px do not count;
    /// Close after two counted rolls reports false.</summary>
    [Fact]
    public void SmellyCountsOnlyLeftwardRollsOver50PxAndCloseReportsFalse()
    {
        SmellyMiniGame game = SmellyMiniGame.ShowMiniGame().GetComponent<SmellyMiniGame>();
        game._CallBack = results.Add;
        Run(0.6f);
        Transform roll = game.transform.Find("PopUp/maskModel/Panel/roll");
        // This roll comes before the cover is off, so it is not counted.
        MiniGames45.Swipe(roll, -1.5f, 0);
        MiniGames45.Swipe(game.transform.Find("PopUp/maskModel/Panel/cover"), 0, 1.5f);
        Run(0.7f);
        // Rightward and then too short: neither is counted, but the next leftward -1.5 is.
        MiniGames45.Swipe(roll, 1.5f, 0);
        MiniGames45.Swipe(roll, -0.6f, 0);
        // The first of the two counted rolls; over the two, _smOut moves from y 0 to 80.
        MiniGames45.Swipe(roll, -1.5f, 0);
        Run(0.7f);
        MiniGames45.Swipe(roll, -1.5f, 0);
        Run(0.7f);
        Assert.Equal(80f, game._smOut.localPosition.y, 3);
        // Closing after two counted rolls of the three reports false.
        Pointer.Tap(game.transform.Find("PopUp/Close"));
        Run(1f);
        Assert.Equal(new[] { false }, results);
        Assert.True(game == null);
        AssertNoErrors();
    }
}
