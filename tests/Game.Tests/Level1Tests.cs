// Job 13: level 1, the dress-up; and the level-scene parts that levels 1 and 2 share.
using System;
using Bones2D;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Levels12;
using static MiniGames12;
using Object = UnityEngine.Object;

/// <summary>The level scenes' shared parts: roots, crazy talk, second-level panel, dialogs, atlas.</summary>
public static class Levels12
{
    /// <summary>Registers the level scene and the prefabs every level loads, then starts the level
    /// as the map does and runs until the loading screen is gone.</summary>
    public static void StartLevel(int id, Action build)
    {
        // Everything the level loads is registered before the scene switch, because the switch and
        // its loading screen both run inside this call.
        Scenes.RegisterSceneLoading();
        RegisterToolPrefabs();
        RegisterDialogs();
        // Level ids count from 1, so level 1 uses LevelScenes[0]; build is the callback that
        // creates the scene's objects when it loads.
        SceneManager.RegisterScene(MySceneManager.LevelScenes[id - 1], build);
        // The current level is set before replaceSceneNoAds, so the new scene starts with its id
        // already chosen.
        GameData.Instance.CurrentLevelId = id;
        MySceneManager.Instance.replaceSceneNoAds(MySceneManager.LevelScenes[id - 1]);
        RunUntil(() => SceneLoading2.current == null);
    }

    public static void RunUntil(Func<bool> done, float seconds = 60)
    {
        // done is checked before each frame, so a condition that already holds runs no frames;
        // otherwise frames of EngineLoop.FrameTime are ticked until it holds or seconds of game
        // time have passed.
        for (float t = 0; t < seconds && !done(); t += EngineLoop.FrameTime) EngineLoop.Tick(EngineLoop.FrameTime);
        // Reaching the time limit with the condition still false fails the test here.
        Assert.True(done());
    }

    /// <summary>Camera, the UI /Canvas (canvas pixels) with Indicators, /Content and /progressPath.</summary>
    public static GameObject Roots(out GameObject content)
    {
        Scenes.MainCamera();
        GameObject canvas = new GameObject("Canvas");
        // At 0.01 scale, a canvas child placed 100 units from the origin sits one world unit away;
        // Level3Tests relies on this when it carries glass to world (4, -1) for a plate at canvas
        // (400, -100).
        canvas.transform.localScale = Vector3.one * 0.01f;
        Scenes.Child(canvas, "Indicators").AddComponent<Indicators>();
        content = new GameObject("Content");
        new GameObject("progressPath");
        return canvas;
    }

    /// <summary>A world-space target: a clear sprite with a box.</summary>
    public static SpriteRenderer Target(GameObject parent, string name, float x, float y)
    {
        SpriteRenderer spr = At(parent, name, x, y).AddComponent<SpriteRenderer>();
        // Alpha 0 keeps the target invisible; tests that expect a tool to reveal it check the
        // alpha back at 1.
        spr.color = new Color(1, 1, 1, 0);
        Box(spr.gameObject, 0.6f, 0.6f);
        return spr;
    }

    /// <summary>A tool on the plate, with the Mask child that locks it.</summary>
    public static T PlateTool<T>(GameObject plate, string name, float x) where T : BaseTool
    {
        T tool = Tool<T>(plate, name, x, 0);
        // The Mask starts inactive; the tests read its active state as whether the level has
        // locked the tool.
        Scenes.Child(tool.gameObject, "Mask").SetActive(false);
        return tool;
    }

    /// <summary>
    /// Builds the crazy-talk object under content: children talk_1, talk_2 and a talkBG sprite,
    /// with T attached last so those children already exist when it is added.
    /// </summary>
    public static T Talk<T>(GameObject content) where T : Component
    {
        GameObject talk = Scenes.Child(content, "talk");
        Scenes.Child(talk, "talk_1");
        Scenes.Child(talk, "talk_2");
        Scenes.Child(talk, "talkBG").AddComponent<SpriteRenderer>();
        return talk.AddComponent<T>();
    }

    /// <summary>A second-level panel of three items and its Select button; the atlas holds a
    /// sprite per item for each icon name.</summary>
    public static void RegisterPanel(string path, string atlas, params string[] iconNames)
    {
        GameObject root = new GameObject("panel");
        // The template is kept inactive so it does not run as a scene object.
        root.SetActive(false);
        ToolsImageLoader loader = root.AddComponent<ToolsImageLoader>();
        loader.selectBtn = At(root, "select", 0, 150).AddComponent<UIButtonDown>();
        // Items sit at x = -120, 0 and 120 for i = 0, 1, 2, with Select above them at y 150.
        for (int i = 0; i < 3; i++) Tool<CollisionClickTool>(root, "item", i * 120 - 120, 0);
        // Registered as "DUG1001" plus the path, e.g. "DUG1001/L1Second", matching the panel name
        // the tools are given.
        Prefab("DUG1001" + path, root);
        foreach (string icon in iconNames)
            for (int i = 0; i < 3; i++)
            {
                Sprite sprite = Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), Vector2.zero);
                // Sprites are named icon plus index, e.g. "eyelens0" to "eyelens2", and all go to
                // the one atlas path; three icon names give nine sprites.
                sprite.name = icon + i;
                Resources.RegisterPrefab("DUG1001/Icon" + atlas + "/Atlas", sprite);
            }
    }

    /// <summary>Taps the second item of the open panel, which is locked and chooses nothing, then
    /// the third, then Select.</summary>
    public static void Choose(SecondTools tray)
    {
        EngineLoop.Run(0.5f);
        CollisionClickTool[] items = tray.GetComponentsInChildren<CollisionClickTool>();
        UIButtonDown select = tray.GetComponentInChildren<ToolsImageLoader>().selectBtn;
        Pointer.Tap(items[1]);
        // Tapping the locked item must not reveal Select.
        Assert.False(select.gameObject.activeSelf);
        Pointer.Tap(items[2]);
        EngineLoop.Run(0.5f);
        Pointer.Tap(select);
        EngineLoop.Run(1.3f);
    }

    public static void RegisterDialogs()
    {
        FlowScenes.RegisterDialogPop();
        GameObject choose = new GameObject("DialogChoose");
        // Kept inactive as a template for the level to instantiate.
        choose.SetActive(false);
        choose.AddComponent<DialogChooseContral>();
        for (int i = 1; i <= 2; i++)
        {
            // Answers are named "1answer" at y 0 and "2answer" at y -100, the names
            // DialogsToTheEnd looks up.
            GameObject answer = At(choose, i + "answer", 0, 100 - i * 100);
            answer.AddComponent<UIButtonDown>();
            Scenes.Child(answer, "Text").AddComponent<Text>();
        }
        Prefab("DUG1001/DialogChoose", choose);
    }

    /// <summary>Plays the dialogs to their end, picking the given answer, until the finish
    /// particles are under /Canvas.</summary>
    public static void DialogsToTheEnd(string answer = "1answer")
    {
        RunUntil(() => Object.FindObjectOfType<DialogChooseContral>() != null);
        // The pause before tapping lets the dialog finish appearing.
        EngineLoop.Run(0.7f);
        Pointer.Tap(Object.FindObjectOfType<DialogChooseContral>().transform.Find(answer));
        // "(Clone)" is the name suffix Unity gives an instantiated copy, so this waits for the
        // level to spawn the particles directly under /Canvas.
        RunUntil(() => GameObject.Find("/Canvas/particles_finishlevel(Clone)") != null);
    }

    /// <summary>The map loaded and the position saved in PlayerPrefs.</summary>
    public static void AssertBackOnMap(int id)
    {
        // The map gets ten seconds of game time instead of the default sixty.
        RunUntil(() => SceneManager.GetActiveScene().name == "Map", 10);
        AssertSaved(id);
    }

    /// <summary>The position saved at the level's end, as read back (after a restart).</summary>
    public static void AssertSaved(int id)
    {
        // loadDatas reads the values back from PlayerPrefs, so after a Restart only saved data is
        // checked; for id 3 the sit level must be 3 and the highest completed level 4.
        GameData.Instance.loadDatas();
        Assert.Equal(id, GameData.Instance.CharacterSitLevelId);
        Assert.Equal(id + 1, GameData.Instance.MaxCompleteLevel);
    }
}

public class Level1Tests : GameTest
{
    /// <summary>
    /// Set by Build when the level scene is built; null until StartLevel has loaded it.
    /// </summary>
    L1CleanContent content;

    /// <summary>
    /// Builds level 1's scene: the model under Content with its dress-up targets, the L1Clean
    /// content with its crazy talk, the UI on the canvas with plate, second panel and Next, and six
    /// plate tools wired to the content's handlers.
    /// </summary>
    void Build()
    {
        GameObject canvas = Roots(out GameObject root);
        GameObject model = new GameObject("model");
        model.transform.SetParent(root.transform);
        content = Scenes.Child(root, "L1Clean").AddComponent<L1CleanContent>();
        Talk<L1CrezyTalk>(content.gameObject);
        content._isMainModel = model.AddComponent<Armature>();
        model.AddComponent<Animator>();
        content._eyeLensSpr = Target(model, "eyeLens", 0, 2);
        content._earringLeftSpr = Target(model, "earringL", -1, 1.5f);
        // Mirrors the left earring target at x 1.
        Target(model, "earringRightSpr", 1, 1.5f);
        content._necklaceSpr = Target(model, "necklace", 0, 1);
        content._shoesSpr = Target(model, "shoes", 0, -2);
        content._bagspr = Target(model, "bag", 2, 0);
        content._EzModel = Scenes.Child(Scenes.Child(root, "ez"), "ezModel").AddComponent<SkeletonAnimation>();
        content._barBg = Scenes.Child(Scenes.Child(root, "bar"), "barBg").AddComponent<SpriteRenderer>();
        content._barFrontTable = Scenes.Child(root, "barTable").AddComponent<SpriteRenderer>();
        content._ismodelPath = Scenes.Child(root, "modelPath").transform;

        GameObject ui = Scenes.Child(canvas, "UI");
        L1CleanUI cleanUI = ui.AddComponent<L1CleanUI>();
        content._UICanver = cleanUI;
        content.toolsPlate = cleanUI.toolsPlate = At(ui, "tools", 0, -400).AddComponent<ToolsPlate>();
        content.secondTools = At(ui, "second", 0, -300).AddComponent<SecondTools>();
        content._btnNext = At(ui, "btn_Next", 450, -300).AddComponent<UIButtonDown>();
        // Next starts at zero scale, so it is hidden at first.
        content._btnNext.transform.localScale = Vector3.zero;
        content._shineWhite = Scenes.Child(ui, "shineWhite").AddComponent<Image>();
        content._shineWhite.gameObject.SetActive(false);

        GameObject plate = content.toolsPlate.gameObject;
        AlphaChangeTool water = PlateTool<AlphaChangeTool>(plate, "tool1", -500);
        water._UseType = AlphaChangeTool.HoverType.Show;
        water._hideSpeed = 1;
        // Two drop targets on either side at y 2; the full run rubs from one to the other.
        water.colliders = new Collider2D[] { Target(model, "dropL", -0.5f, 2).GetComponent<Collider2D>(), Target(model, "dropR", 0.5f, 2).GetComponent<Collider2D>() };
        water.onDragBeginEvent.AddListener(content.onwaterdragbegan);
        water.onDragEndEvent.AddListener(content.onwaterdragend);
        water.onUpdateOnceEvent.AddListener(content.onWaterDropOnce);
        water.OnfinishToolevent.AddListener(content.tool1Finish);
        // Plate tools are spaced 200 apart from x -500 to 500; tool1_1 starts at zero scale.
        Second(plate, "tool1_1", -300, "eyelens", content._eyeLensSpr).transform.localScale = Vector3.zero;
        L5DragTool earrings = PlateTool<L5DragTool>(plate, "tool2", -100);
        earrings.collidersContainer = content._earringLeftSpr.transform;
        earrings.OnHoverconfirmEvent.AddListener(content.OnTool2Hover);
        Second(plate, "tool3", 100, "necklace", content._necklaceSpr);
        Second(plate, "tool4", 300, "shose", content._shoesSpr);
        L5DragTool bag = PlateTool<L5DragTool>(plate, "tool5", 500);
        bag.collidersContainer = content._bagspr.transform;
        // The lambda captures bag so the handler is given the tool that fired.
        bag.OnHoverconfirmEvent.AddListener(() => content.onTool5Hover(bag));

        new GameObject("PageManager").AddComponent<L1Page>()._scene = content;
    }

    /// <summary>
    /// Makes a plate tool that opens the "/L1Second" panel with the given icon set and confirms
    /// over target; the icon must be one RegisterPanel registers in Start.
    /// </summary>
    DragHoverTool Second(GameObject plate, string name, float x, string icon, SpriteRenderer target)
    {
        DragHoverTool tool = PlateTool<DragHoverTool>(plate, name, x);
        tool.set2ndProfab("/L1Second");
        tool.set2ndIconName(icon);
        tool.collidersContainer = target.transform;
        // The lambda captures this call's tool, so each listener passes its own tool to
        // onToolsHover.
        tool.OnHoverconfirmEvent.AddListener(() => content.onToolsHover(tool));
        return tool;
    }

    void Start()
    {
        // Mini-game prefabs and the panel are registered before StartLevel, which loads the level.
        RegisterEarring();
        RegisterBag();
        RegisterPanel("/L1Second", "L1Dress", "eyelens", "necklace", "shose");
        StartLevel(1, Build);
        // The tools are used only after the crazy talk has been destroyed.
        RunUntil(() => Object.FindObjectOfType<L1CrezyTalk>() == null);
    }

    /// <summary>
    /// Casts the named UI tool; a tool not derived from CollisionTriggerTool throws here.
    /// </summary>
    CollisionTriggerTool Tool(string name) { return (CollisionTriggerTool)content._UICanver.getTool(name); }

    /// <summary>
    /// Drags the shown tool onto the position of its target container.
    /// </summary>
    void Drop(string name) { Pointer.Drag(Visible(Tool(name)), Tool(name).collidersContainer.position); }

    void DropAndChoose(string name)
    {
        Drop(name);
        Choose(content.secondTools);
    }

    /// <summary>
    /// Runs once per dialog answer; both answers must lead to the same saved outfit and progress.
    /// </summary>
    [Theory]
    [InlineData("1answer")]
    [InlineData("2answer")]
    public void DressedUpThenBarDialogSavesOutfitAndReturnsToMap(string answer)
    {
        Start();
        Assert.Equal("M1_焦虑2standby", content._isMainModel.animator.currentState);
        Rub(Tool("tool1"), Tool("tool1").colliders[0].transform.position, Tool("tool1").colliders[1].transform.position);
        Run(1.8f);
        DropAndChoose("tool1_1");
        Drop("tool2");
        Run(0.8f);
        // Dropping tool2 opens the earring mini-game that PlayEarring plays through; the bag
        // follows the same pattern.
        PlayEarring();
        Run(4f);
        DropAndChoose("tool3");
        DropAndChoose("tool4");
        Drop("tool5");
        PlayBag();
        Run(5f);
        Pointer.Tap(content._btnNext);
        DialogsToTheEnd(answer);

        // Both targets start at alpha 0, so alpha 1 shows the mini-games put the items on.
        Assert.Equal(1f, content._earringLeftSpr.color.a);
        Assert.Equal(1f, content._bagspr.color.a);
        // Each item chosen through Choose records the value 3.
        Assert.Equal(3, DressData.Instance.getdata("eyelens"));
        Assert.Equal(3, DressData.Instance.getdata("necklace"));
        Assert.Equal(3, DressData.Instance.getdata("shoes"));
        // By the end the model has been moved under modelPath.
        Assert.Equal(content._ismodelPath, content._isMainModel.transform.parent);
        RunUntil(() => ActiveScene == "Map", 10);
        AssertNoErrors();
        // Restart clears memory but keeps PlayerPrefs, so AssertSaved sees only what the level
        // saved.
        Restart();
        AssertSaved(1);
    }

    /// <summary>Tools 3 to 5 stay masked until tool1, tool1_1 and tool2 are done.</summary>
    [Fact]
    public void Tools3To5WaitForTheHalfBody()
    {
        // Tools 3 and 5 are dropped before tool1, tool1_1 and tool2 are done.
        Start();
        Drop("tool3");
        Drop("tool5");
        Run(1f);
        // No panel was loaded for tool3 and no bag mini-game opened for tool5.
        Assert.Null(content.secondTools.GetComponentInChildren<ToolsImageLoader>());
        Assert.Null(Object.FindObjectOfType<BagMiniGame>());
        Assert.True(Tool("tool4").transform.Find("Mask").gameObject.activeSelf);
        AssertNoErrors();
    }
}
