// Jobs 18, 23, 24: the bag, earring and hair mini games, and the prefab trees their levels open.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;
using static MiniGames12;

/// <summary>The inspector's persistent call with an Object argument (target, method, argument), kept
/// through Instantiate as Unity keeps a serialized listener.</summary>
public class ArgCall : MonoBehaviour
{
    public MonoBehaviour target;
    public string method;
    public Object arg;

    /// <summary>
    /// The ArgCall is added to arg's own GameObject, so a tool wired to three events carries three
    /// ArgCalls, one for each event.
    /// </summary>
    public static void Wire(UnityEvent evt, MonoBehaviour target, string method, Component arg)
    {
        ArgCall call = arg.gameObject.AddComponent<ArgCall>();
        call.target = target;
        call.method = method;
        call.arg = arg;
        evt.AddListener(call.Call);
    }

    /// <summary>
    /// Finds the public method by name on the target's runtime type and calls it with arg; a
    /// missing name makes GetMethod return null, and an overloaded one makes it throw.
    /// </summary>
    public void Call() { target.GetType().GetMethod(method).Invoke(target, new object[] { arg }); }
}

/// <summary>The mini games' prefab trees and a player's way through each.</summary>
public static class MiniGames12
{
    // Pop-ups and the level canvas are laid out in canvas pixels, 100 to a world unit.
    public static GameObject At(GameObject parent, string name, float x, float y)
    {
        GameObject go = Scenes.Child(parent, name);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// Alpha defaults to 1; the mini games pass 0 for parts that start hidden, such as the full
    /// earring and the slots.
    /// </summary>
    public static Image Img(GameObject parent, string name, float x, float y, float alpha = 1f)
    {
        Image image = At(parent, name, x, y).AddComponent<Image>();
        image.color = new Color(1, 1, 1, alpha);
        return image;
    }

    /// <summary>
    /// Size is in the object's local units; under a pop-up root scaled 0.01, a 200 by 200 box spans
    /// 2 by 2 world units.
    /// </summary>
    public static BoxCollider2D Box(GameObject go, float w, float h)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(w, h);
        return box;
    }

    /// <summary>
    /// Puts a UGUIDrag, the tool T and an Image on a new child at (x, y); the Image becomes the
    /// tool's default image.
    /// </summary>
    public static T Tool<T>(GameObject parent, string name, float x, float y) where T : BaseTool
    {
        GameObject go = At(parent, name, x, y);
        go.AddComponent<UGUIDrag>();
        T tool = go.AddComponent<T>();
        tool.tool_default_Image = go.AddComponent<Image>();
        return tool;
    }

    /// <summary>
    /// Roots are built inactive by PopUp and RegisterToolPrefabs and switched on here only after
    /// being registered under the path.
    /// </summary>
    public static void Prefab(string path, GameObject root)
    {
        Resources.RegisterPrefab(path, root);
        root.SetActive(true);
    }

    /// <summary>The particles, marker and progress bar prefabs that tools and mini games load.</summary>
    public static void RegisterToolPrefabs()
    {
        foreach (string name in new[] { "1toolstarUI", "1toolstar", "particles_finishlevel" })
            FlowScenes.Prefab(name);
        GameObject bar = new GameObject("ProgressBar");
        bar.SetActive(false);
        bar.AddComponent<ProgressBar>();
        // The bar's fill is a SpriteMask 4 by 1 in size.
        Scenes.Child(bar, "fill").AddComponent<SpriteMask>().maskSize = new Rect(0, 0, 4, 1);
        Prefab("DUG1001/ProgressBar", bar);
    }

    /// <summary>What a mini game reaches in the level scene: camera, /Canvas, Indicators, /progressPath.</summary>
    public static void Host()
    {
        // Makes the camera and the root objects a mini game reaches, named Canvas, Indicators and
        // progressPath, then the tool prefabs.
        Scenes.MainCamera();
        new GameObject("Canvas");
        new GameObject("Indicators").AddComponent<Indicators>();
        new GameObject("progressPath");
        RegisterToolPrefabs();
    }

    /// <summary>Root Canvas, Mask, PopUp, PopUp/Close and frontMask, under an inactive root.</summary>
    static GameObject PopUp(string name, bool frontMask, out GameObject popUp)
    {
        // The root starts inactive and is scaled 0.01, so the canvas pixels of its children map at
        // 100 to a world unit.
        GameObject root = new GameObject(name);
        root.SetActive(false);
        root.transform.localScale = Vector3.one * 0.01f;
        root.AddComponent<Canvas>();
        Scenes.Child(root, "Mask").AddComponent<Image>();
        popUp = Scenes.Child(root, "PopUp");
        Scenes.Child(popUp, "Close").AddComponent<UIButtonDown>();
        // frontMask is active only when asked; the earring game asks for it, while the bag and
        // hair games do not.
        Scenes.Child(root, "frontMask").SetActive(frontMask);
        return root;
    }

    public static void RegisterBag()
    {
        GameObject root = PopUp("BagMiniGame", false, out GameObject popUp);
        BagMiniGame game = root.AddComponent<BagMiniGame>();
        Collider2D bag = Box(At(Scenes.Child(popUp, "BagPanel"), "Bag", 0, 100), 200, 200);
        // Seven things, of which only noCandy starts with "no"; PlayBag skips it and drops the
        // other six.
        string[] names = { "purse", "phone", "keys", "noCandy", "lipstick", "wallet", "comb" };
        for (int i = 0; i < names.Length; i++)
        {
            // Laid out 120 pixels apart at y −300: x runs from −360 (i = 0) to 360 (i = 6), so
            // noCandy (i = 3) sits at x 0.
            BagMiniDrag tool = Tool<BagMiniDrag>(popUp, names[i], i * 120 - 360, -300);
            tool.colliders = new[] { bag };
            // Each thing's begin, hover and end events call the game's handlers with the thing
            // itself as argument.
            ArgCall.Wire(tool.onDragBeginEvent, game, "onTooldragBegan", tool);
            ArgCall.Wire(tool.OnHoverconfirmEvent, game, "onToolHoverd", tool);
            ArgCall.Wire(tool.onDragEndEvent, game, "onTooldragEnd", tool);
        }
        Prefab("DUG1001/prefab/BagMiniGame", root);
    }

    /// <summary>Six pieces dropped off their stations fly home, then go back into the earring;
    /// the glue and the dryer each pass over the two glue spots.</summary>
    public static void RegisterEarring()
    {
        GameObject root = PopUp("EarringMiniGame", true, out GameObject popUp);
        EarringMiniGame game = root.AddComponent<EarringMiniGame>();
        GameObject earring = At(popUp, "earring", 0, 100);
        game._earringFull = Img(earring, "full", 0, 0, 0);
        for (int i = 0; i < 6; i++)
        {
            // Six invisible 40 by 40 slots, 50 pixels apart from x −125 to 125, each the drop
            // target of one piece.
            GameObject slot = Img(earring, "slot" + i, i * 50 - 125, 0, 0).gameObject;
            Box(slot, 40, 40);
            // Each piece sits at (30i − 80, 250) inside a station at (100i − 250, −300); for i =
            // 0, the piece is at (−330, −50) in PopUp space.
            DragBackHideTool piece = Tool<DragBackHideTool>(At(popUp, "station" + i, i * 100 - 250, -300), "piece", 30 * i - 80, 250);
            piece.collidersContainer = slot.transform;
            ArgCall.Wire(piece.onDragBeginEvent, game, "onTooldragBegan", piece);
            ArgCall.Wire(piece.OnHoverconfirmEvent, game, "onToolHoverd", piece);
            ArgCall.Wire(piece.onDragEndEvent, game, "onTooldragEnd", piece);
        }
        // The two glue spots, at x −100 and 100, are the colliders of both the glue and the dryer.
        Collider2D[] spots = { Box(Img(earring, "spotL", -100, 80, 0).gameObject, 60, 60), Box(Img(earring, "spotR", 100, 80, 0).gameObject, 60, 60) };
        game._GlueTool = Tool<AlphaImgChangeTool>(At(popUp, "glueHolder", 410, -150), "glue", 0, 0);
        game._GlueTool._UseType = AlphaImgChangeTool.HoverType.Show;
        game._GlueTool.onfinishOnceEvent.AddListener(game.onGlueOnce);
        game._GlueTool.OnfinishToolevent.AddListener(game.onGlueFinish);
        // Glue and dryer have holders at the same place; both start at zero scale.
        game._DryerTool = Tool<AlphaImgChangeTool>(At(popUp, "dryerHolder", 410, -150), "dryer", 0, 0);
        game._DryerTool._UseType = AlphaImgChangeTool.HoverType.Hide;
        game._DryerTool.onfinishOnceEvent.AddListener(game.onDryerOnce);
        game._DryerTool.OnfinishToolevent.AddListener(game.onDryerFinish);
        foreach (AlphaImgChangeTool tool in new[] { game._GlueTool, game._DryerTool })
        {
            tool.colliders = spots;
            tool._hideSpeed = 1;
            tool.transform.localScale = Vector3.zero;
        }
        Prefab("DUG1001/prefab/EarringMiniGame", root);
    }

    /// <summary>A comb passed four times over the hair, then the spray dropped on it.</summary>
    public static void RegisterHair()
    {
        GameObject root = PopUp("HairMiniGame", false, out GameObject popUp);
        HairMiniGame game = root.AddComponent<HairMiniGame>();
        GameObject model = At(popUp, "maskModel", 0, 100);
        // The model's 300 by 300 box is the comb's hair target.
        Collider2D hair = Box(model, 300, 300);
        GameObject panel = Scenes.Child(model, "Panel");
        Img(panel, "hair_change", 0, 0, 0);
        Img(panel, "hair_show", 0, 0);
        Image shine = Img(model, "shine", 0, 0, 0);
        Box(shine.gameObject, 300, 300);
        // The comb must pass over the hair four times (_Times 4) at _Speed 3.
        HoverTimesTool comb = Tool<HoverTimesTool>(At(popUp, "combHolder", 410, -300), "comb", 0, 0);
        comb.colliders = new[] { hair };
        comb._Times = 4;
        comb._Speed = 3;
        ArgCall.Wire(comb.OnHoverconfirmEvent, game, "onToolHoverd", comb);
        L5DragTool spray = Tool<L5DragTool>(At(popUp, "sprayHolder", 410, -300), "spray", 0, 0);
        // The spray is dropped on the shine, which has its own 300 by 300 box.
        spray.collidersContainer = shine.transform;
        ArgCall.Wire(spray.OnHoverconfirmEvent, game, "ontool2Hover", spray);
        comb.transform.localScale = spray.transform.localScale = Vector3.zero;
        Prefab("DUG1001/prefab/HairMiniGame", root);
    }

    /// <summary>
    /// World position of the child found under the given path from the game's transform.
    /// </summary>
    public static Vector3 Pos(Component game, string path) { return game.transform.Find(path).position; }

    /// <summary>Drops the six right things into the open bag.</summary>
    public static void PlayBag()
    {
        // Waits 0.6 s for the bag to open, then drops each thing whose toolName doesn't start with
        // "no" onto the bag.
        EngineLoop.Run(0.6f);
        BagMiniGame game = Object.FindObjectOfType<BagMiniGame>();
        foreach (BagMiniDrag tool in game.GetComponentsInChildren<BagMiniDrag>())
            if (!tool.toolName.StartsWith("no")) Pointer.Drag(tool, Pos(game, "PopUp/BagPanel/Bag"));
    }

    public static void PlayEarring()
    {
        // Waits 3.2 s, drops each piece on its slot, then rubs glue and, 1.8 s later, the dryer
        // over both spots.
        EngineLoop.Run(3.2f);
        EarringMiniGame game = Object.FindObjectOfType<EarringMiniGame>();
        foreach (DragBackHideTool piece in game.GetComponentsInChildren<DragBackHideTool>())
            Pointer.Drag(piece, piece.collidersContainer.position);
        EngineLoop.Run(1.3f);
        Rub(game._GlueTool, Pos(game, "PopUp/earring/spotL"), Pos(game, "PopUp/earring/spotR"));
        EngineLoop.Run(1.8f);
        Rub(game._DryerTool, Pos(game, "PopUp/earring/spotL"), Pos(game, "PopUp/earring/spotR"));
    }

    public static void PlayHair()
    {
        // Combs the hair, waits 0.8 s, then drags the spray to the hair after checking it has been
        // scaled in.
        EngineLoop.Run(1.2f);
        HairMiniGame game = Object.FindObjectOfType<HairMiniGame>();
        Vector3 hair = Pos(game, "PopUp/maskModel");
        Rub(game.GetComponentInChildren<HoverTimesTool>(), hair, hair);
        EngineLoop.Run(0.8f);
        Pointer.Drag(Visible(game.GetComponentInChildren<L5DragTool>()), hair);
    }

    /// <summary>The tool, checked to be shown (tools are scaled in from zero when they come).</summary>
    public static GameObject Visible(Component tool)
    {
        // Only the x scale is checked; a tool still at zero scale fails here rather than being
        // dragged unseen.
        Assert.NotEqual(0f, tool.transform.lossyScale.x);
        return tool.gameObject;
    }

    /// <summary>Drags the tool to each point and rubs there for a while.</summary>
    public static void Rub(Component tool, params Vector3[] points)
    {
        // Each point becomes p and p + (0.2, 0.1); two points give a four-point path dragged with
        // 16.
        List<Vector3> path = new List<Vector3>();
        foreach (Vector3 p in points)
        {
            path.Add(p);
            path.Add(p + new Vector3(0.2f, 0.1f, 0));
        }
        Pointer.Drag(Visible(tool), 16, path.ToArray());
    }
}

public class MiniGames12Tests : GameTest
{
    /// <summary>
    /// Runs 2.5 s, then expects exactly one reported result, equal to the given one, and the game
    /// destroyed, which Unity's == reports as null.
    /// </summary>
    static void AssertFinished(GameObject game, List<bool> results, bool result)
    {
        Run(2.5f);
        Assert.Equal(new[] { result }, results);
        Assert.True(game == null);
        AssertNoErrors();
    }

    [Fact]
    public void BagFilledWithSixThingsReportsTrue()
    {
        Host();
        RegisterBag();
        GameObject game = BagMiniGame.ShowMiniGame();
        List<bool> results = new List<bool>();
        // The callback adds each reported result to the list, so AssertFinished can check how many
        // came and what they were.
        game.GetComponent<BagMiniGame>()._CallBack = results.Add;
        PlayBag();
        AssertFinished(game, results, true);
    }

    [Fact]
    public void EarringMendedGluedAndDriedReportsTrue()
    {
        Host();
        RegisterEarring();
        GameObject game = EarringMiniGame.ShowMiniGame();
        List<bool> results = new List<bool>();
        game.GetComponent<EarringMiniGame>()._CallBack = results.Add;
        PlayEarring();
        Run(0.3f);
        // Once glued and dried, the full earring image is fully opaque.
        Assert.Equal(1f, game.GetComponent<EarringMiniGame>()._earringFull.color.a);
        AssertFinished(game, results, true);
    }

    [Fact]
    public void HairCombedFourTimesThenSprayedReportsTrue()
    {
        Host();
        RegisterHair();
        GameObject game = HairMiniGame.ShowMiniGame();
        List<bool> results = new List<bool>();
        game.GetComponent<HairMiniGame>()._CallBack = results.Add;
        PlayHair();
        AssertFinished(game, results, true);
    }

    /// <summary>A "no" thing shakes its head and goes home uncounted, so five right things and it
    /// leave the bag open, and Close reports false.</summary>
    [Fact]
    public void BagRefusesNoThingsAndClosedEarlyReportsFalse()
    {
        Host();
        RegisterBag();
        GameObject game = BagMiniGame.ShowMiniGame();
        List<bool> results = new List<bool>();
        game.GetComponent<BagMiniGame>()._CallBack = results.Add;
        Run(0.6f);
        Vector3 bag = Pos(game.transform, "PopUp/BagPanel/Bag");
        BagMiniDrag no = null;
        foreach (BagMiniDrag tool in game.GetComponentsInChildren<BagMiniDrag>())
        {
            if (tool.toolName.StartsWith("no")) no = tool;
            // Drags every thing but the comb, so five right things and noCandy, one short of a
            // full bag.
            if (tool.toolName != "comb") Pointer.Drag(tool, bag);
        }
        Run(1f);
        // noCandy is back on its own spot, (0, −300), uncounted, and nothing has been reported
        // yet.
        Assert.Equal(new Vector3(0, -300, 0), no.transform.localPosition);
        Assert.Empty(results);
        // Close then ends the game with a single false.
        Pointer.Tap(game.transform.Find("PopUp/Close"));
        AssertFinished(game, results, false);
    }
}
