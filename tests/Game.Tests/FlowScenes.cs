// The host's part for the program-flow tests: the pop-up prefabs, the map, the HUDs, the lock
// trees, and a store stand-in that a test can set to paid.
using System;
using System.Collections.Generic;
using System.IO;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builders for the objects the program-flow tests need. Children are named by the same path
/// strings that the game code and the tests later look up.
/// </summary>
public static class FlowScenes
{
    /// <summary>An inactive prefab root with a Canvas and a "Mask", and the given paths, each
    /// object with an Image.</summary>
    public static GameObject Tree(string name, params string[] paths)
    {
        // The root stays inactive until Register activates it, so the components added to it start
        // only once the whole tree is built.
        GameObject root = new GameObject(name);
        root.SetActive(false);
        root.AddComponent<Canvas>();
        // "Mask" is added to every tree. The list is a copy, so the caller's array is left alone.
        // Tree("LoadingMask") gives a root with a Canvas and a single Image child named Mask.
        foreach (string path in new List<string>(paths) { "Mask" })
        {
            Transform t = root.transform;
            // Each segment reuses a child that already exists, so "PopUp/Text" and "PopUp/Confirm"
            // share one PopUp object instead of making two.
            foreach (string part in path.Split('/'))
                t = t.Find(part) ?? Scenes.Child(t.gameObject, part).transform;
            // Only the last object of each path gets an Image. Intermediate objects such as PopUp
            // get none unless they are listed themselves. A repeated path does not add a second
            // Image.
            if (!t.GetComponent<Image>()) t.gameObject.AddComponent<Image>();
        }
        return root;
    }

    /// <summary>
    /// A path that is not there fails at once on the null result of Find, instead of handing back
    /// null.
    /// </summary>
    public static GameObject At(GameObject root, string path) { return root.transform.Find(path).gameObject; }

    /// <summary>Registers the tree as the prefab DUG1001/name.</summary>
    public static void Register(GameObject root)
    {
        // The key is built from root.name, so Tree("Store") is loaded as DUG1001/Store.
        Resources.RegisterPrefab("DUG1001/" + root.name, root);
        root.SetActive(true);
    }

    /// <summary>
    /// An empty prefab, for names the game loads but the tests never look inside, such as
    /// "1toolstar".
    /// </summary>
    public static void Prefab(string name) { Register(new GameObject(name)); }

    /// <summary>The object at path in the live copy of the pop-up T.</summary>
    public static GameObject Live<T>(string path) where T : Component
    {
        // Uses whichever instance of T is found first. The test should have only one of that
        // pop-up open.
        return UnityEngine.Object.FindObjectOfType<T>().transform.Find(path).gameObject;
    }

    /// <summary>
    /// Null when no T exists, which the tests use to check that a pop-up has closed.
    /// </summary>
    public static T Open<T>() where T : Component { return UnityEngine.Object.FindObjectOfType<T>(); }

    /// <summary>What the game logged while action ran (the SDK stand-ins log alerts and rate-us).</summary>
    public static string Logged(Action action)
    {
        // The finally block puts the old writer back even if the action throws, so later output is
        // not captured.
        TextWriter was = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try { action(); }
        finally { Console.SetOut(was); }
        return log.ToString();
    }

    public static void RegisterStore()
    {
        GameObject root = Tree("Store", "Store/btn_fullVersion", "Store/Close", "Store/btn_level", "Store/btn_decoration",
            "Store/btn_noads", "Store/btn_restore", "miniStore/btn_miniFull", "miniStore/Close", "miniStore/btn_thing",
            "miniStore/btn_store", "miniStore/btn_free");
        // Both panels start hidden. The tests expect the panel that was asked for to be active
        // after ShowStore or ShowMiniStore.
        At(root, "Store").SetActive(false);
        At(root, "miniStore").SetActive(false);
        root.AddComponent<StoreManager>();
        Register(root);
        // Registered alongside the store because a paid purchase shows the loading mask.
        GameObject mask = Tree("LoadingMask");
        mask.AddComponent<LoadingMask>();
        Register(mask);
    }

    public static void RegisterPopComm()
    {
        GameObject root = Tree("PopupComm", "PopUp/Text", "PopUp/Confirm", "PopUp/Cancel", "PopUp/Close");
        root.AddComponent<PopCommManager>();
        Register(root);
    }

    public static void RegisterRateUs()
    {
        GameObject root = Tree("RateUs", "PopUp/text", "PopUp/Confirm", "PopUp/Cancel");
        RateUsManager rate = root.AddComponent<RateUsManager>();
        // These fields are set directly, where a real prefab would carry them from its inspector.
        rate._text = At(root, "PopUp/text");
        rate._Cancel = At(root, "PopUp/Cancel");
        Register(root);
    }

    public static void RegisterPhotoBox()
    {
        GameObject root = Tree("photoBox", "PopUp/Close", "PopUp/Download", "PopUp/Background", "logo", "closePath", "downPath");
        // The photo is made outside Tree, so it carries a RawImage and no Image.
        Scenes.Child(At(root, "PopUp"), "photo").AddComponent<RawImage>();
        PhotoBoxManager box = root.AddComponent<PhotoBoxManager>();
        box._closePath = At(root, "closePath").transform;
        box._downlodPath = At(root, "downPath").transform;
        Register(root);
    }

    public static void RegisterDialogPop()
    {
        GameObject root = Tree("DialogPop", "pushOut/TextBg/arrowPath", "pushOut/skip");
        // TalkText is made outside Tree, so it carries a Text and no Image.
        Scenes.Child(At(root, "pushOut"), "TalkText").AddComponent<Text>();
        At(root, "pushOut/skip").AddComponent<UIButtonDown>();
        root.AddComponent<DialogPopManager>();
        Register(root);
    }

    /// <summary>The map scene: five levels (star and number) on a scroll, the Map on "Canvas"
    /// with its buttons.</summary>
    public static void BuildMap()
    {
        Scenes.MainCamera();
        GameObject scroll = new GameObject("Content");
        MapLevel[] levels = new MapLevel[5];
        // Index i holds levelId i + 1, so _levelInfos[2] is level 3. Each level's star/level
        // SpriteRenderer is the colour the map tests read to tell whether a level is locked.
        for (int i = 0; i < 5; i++)
        {
            GameObject level = Scenes.Child(scroll, "level" + (i + 1));
            GameObject star = Scenes.Child(level, "star");
            star.AddComponent<SkeletonAnimation>();
            Scenes.Child(star, "level").AddComponent<SpriteRenderer>();
            levels[i] = level.AddComponent<MapLevel>();
            levels[i].levelId = i + 1;
        }
        GameObject canvas = new GameObject("Canvas");
        Scenes.Child(canvas, "mapTouchMask");
        Map map = canvas.AddComponent<Map>();
        map._levelInfos = levels;
        map._mapAllScroll = scroll.transform;
        map._particunlock = canvas.AddComponent<ParticleSystem>();
        map._BtnPlay = Scenes.Child(canvas, "btnPlay").AddComponent<UIButtonDown>();
        map._BtnLeft = Scenes.Child(canvas, "btnLeft").AddComponent<UIButtonDown>();
        map._BtnRight = Scenes.Child(canvas, "btnRight").AddComponent<UIButtonDown>();
    }

    /// <summary>
    /// Returns a Transform because the HUD fields hold Transforms. The UIButtonDown on the object
    /// is what Pointer.Tap reaches.
    /// </summary>
    static Transform Button(GameObject parent, string name)
    {
        GameObject go = Scenes.Child(parent, name);
        go.AddComponent<UIButtonDown>();
        return go.transform;
    }

    public static PublicUIButtonManager PublicHud()
    {
        GameObject root = new GameObject("PublicUI");
        root.SetActive(false);
        PublicUIButtonManager hud = root.AddComponent<PublicUIButtonManager>();
        hud._BtnHome = Button(root, "home");
        hud._BtnStore = Button(root, "store");
        hud._BtnMusic = Button(root, "music");
        // Both music icons start hidden, so whichever one shows after a tap was turned on by the
        // HUD manager.
        Scenes.Child(hud._BtnMusic.gameObject, "music_on").SetActive(false);
        Scenes.Child(hud._BtnMusic.gameObject, "music_off").SetActive(false);
        root.SetActive(true);
        return hud;
    }

    public static LevelPublicUIBtn LevelHud()
    {
        GameObject root = new GameObject("LevelUI");
        root.SetActive(false);
        LevelPublicUIBtn hud = root.AddComponent<LevelPublicUIBtn>();
        hud._BtnHome = Button(root, "home");
        hud._BtnCamera = Button(root, "camera");
        root.SetActive(true);
        return hud;
    }

    /// <summary>Level 4's UI with a second tray of two tools, the second of them lockable.</summary>
    public static L4CompeteUI SecondTray()
    {
        GameObject content = new GameObject("Content");
        ToolsPlate plate = Scenes.Child(content, "tools2nd").AddComponent<ToolsPlate>();
        // Adds shade1 and shade2, each with a drag and a BaseTool. Nothing here marks either one
        // as locked; the lock test expects the UI to put a LockIcon on shade2.
        for (int i = 1; i <= 2; i++)
        {
            GameObject tool = Scenes.Child(plate.gameObject, "shade" + i);
            tool.AddComponent<UGUIDrag>();
            tool.AddComponent<BaseTool>();
        }
        L4CompeteUI ui = content.AddComponent<L4CompeteUI>();
        ui.toolsPlate2nd = plate;
        // A 2×2 texture is enough to give the lock sprite a rect.
        ui.lockSprite = Sprite.Create(new Texture2D(2, 2), new Rect(0, 0, 2, 2), Vector2.zero);
        return ui;
    }

    /// <summary>The lock over a level, with its Map button wired as the prefab's inspector does.</summary>
    public static ScenLockedController SceneLock(int levelId)
    {
        GameObject root = new GameObject("SceneLock");
        root.SetActive(false);
        ScenLockedController lockc = root.AddComponent<ScenLockedController>();
        lockc.mask = Scenes.Child(root, "mask").AddComponent<Image>();
        lockc.lockBtn = Scenes.Child(root, "lockBtn").transform;
        // Uses UnityEngine.UI.Button, not UIButtonDown. Its onClick fires only while the object is
        // active and interactable.
        lockc.lockBtn.gameObject.AddComponent<Button>();
        Scenes.Child(root, "btnMap").AddComponent<Button>().onClick.AddListener(lockc.OnClickMap);
        // Set before activation, so the controller sees its level when it starts.
        lockc.unlockId = levelId;
        root.SetActive(true);
        return lockc;
    }
}

/// <summary>The store stand-in with what the player asked recorded; set Paid and it sells, and
/// restores the Owned ids.</summary>
public class PaidStore : StorePlugin
{
    /// <summary>
    /// Records every product asked for, in order, whether or not the purchase is paid.
    /// </summary>
    public readonly List<string> Asked = new List<string>();
    public bool Paid;
    public string Owned = string.Empty;

    /// <summary>
    /// Constructing one replaces PluginManager's store plugin. A bare `new PaidStore { Paid = true
    /// }` is therefore enough to put it in use.
    /// </summary>
    public PaidStore() : base(PluginManager.Instance.name)
    {
        PluginManager.Instance.storePlugin = this;
    }

    protected override void AnswerPurchase(string productId)
    {
        Asked.Add(productId);
        // When Paid is set, success is reported straight back to the callback object with the same
        // product id.
        if (Paid) UnityPlayer.UnitySendMessage(callbackObjectName, "OnPurchaseSuccess", productId);
        else base.AnswerPurchase(productId);
    }

    protected override void AnswerRestore()
    {
        // Owned holds comma-joined product ids. They are sent back only when Paid is set.
        if (Paid) UnityPlayer.UnitySendMessage(callbackObjectName, "OnRestoreQuerySuccess", Owned);
        else base.AnswerRestore();
    }
}
