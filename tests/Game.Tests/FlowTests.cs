/*
 * Flow tests drive the game through its scenes and pop-ups. Each test builds objects with
 * FlowScenes, taps with Pointer.Tap, and lets the game run for a given number of seconds with Run.
 * It then checks what is open, active, logged or saved. Where a test calls Restart followed by a
 * load call, it checks that the state written earlier is read back. Most tests end their live
 * checks with AssertNoErrors.
 */
using System.Collections.Generic;
using System.IO;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static FlowScenes;

public class StoryTests : GameTest
{
    [Fact]
    public void StoryPlaysDialogCrashBlurAndDialogThenLoadsMapOnce()
    {
        Scenes.RegisterSceneLoading();
        RegisterDialogPop();
        Scenes.MainCamera();
        // Counts Map loads, so the test can show that the story loads the map only once.
        int maps = 0;
        SceneManager.RegisterScene("Map", () => maps++);
        GameObject root = new GameObject("Story");
        root.SetActive(false);
        StoryUIController story = root.AddComponent<StoryUIController>();
        story._modelCar = Scenes.Child(root, "car").AddComponent<SkeletonAnimation>();
        story._bgRun = Scenes.Child(Scenes.Child(root, "bg"), "run").AddComponent<Animator>();
        story._second_2 = Scenes.Child(root, "second").transform;
        // Starts the second object off zero, so reading x = 0 later shows the story moved it.
        story._second_2.localPosition = new Vector3(20, 0, 0);
        GameObject blur = Scenes.Child(root, "blur");
        Animator blurAnim = blur.AddComponent<Animator>();
        blur.AddComponent<BlurredContral>();
        root.SetActive(true);

        // At 11 s the blur is up but the dialog has not appeared yet.
        Run(11f);
        Assert.True(blur.activeSelf);
        Assert.Null(Open<DialogPopManager>());
        Run(6f);
        Assert.Equal("showblurrdandclose", blurAnim.currentState);
        Assert.Equal(0f, story._bgRun.speed);
        // The test sends the finish message itself, at the point where the blur animation would
        // end.
        blur.SendMessage("onshowblurredCloseFinish");
        Run(2f);
        Assert.Equal("openandhideblurrd", blurAnim.currentState);
        Assert.Equal(0f, story._second_2.localPosition.x);
        // Compared with == and not Assert.Null. A destroyed UnityEngine.Object equals null through
        // its own equality, but the reference itself is not null.
        Assert.True(story._bgRun == null);
        blur.SendMessage("onhideblurredopenFinish");
        Run(1.2f);
        Assert.False(blur.activeSelf);
        // 11 + 6 + 2 + 1.2 + 13 is 33.2 s in all. By then the map has loaded, and only once.
        Run(13f);
        Assert.Equal("Map", ActiveScene);
        Assert.Equal(1, maps);
        AssertNoErrors();
    }
}

public class MapTests : GameTest
{
    /// <summary>
    /// A level counts as locked when its number sprite's red channel is below 1; white has red 1.
    /// </summary>
    static bool Grey(MapLevel level) { return level.transform.Find("star/level").GetComponent<SpriteRenderer>().color.r < 1f; }

    [Fact]
    public void MapLocksLevelsAboveProgressRefusesThemAndPlaysOpenOnesThenAsksForRating()
    {
        Scenes.RegisterSceneLoading();
        RegisterRateUs();
        Prefab("1toolstar");
        SceneManager.RegisterScene("Map", BuildMap);
        // With the character at position 1, level 2 (index 1) shows open and level 3 (index 2)
        // shows grey.
        GameData.Instance.setCharacterPosition(1);
        SceneManager.LoadScene("Map");
        Run(1f);
        Map map = Open<Map>();
        Assert.False(Grey(map._levelInfos[1]));
        Assert.True(Grey(map._levelInfos[2]));

        Pointer.Tap(map._BtnRight);
        Run(0.6f);
        Pointer.Tap(map._BtnRight);
        Run(0.6f);
        // Two steps right leave the scroll at x = −16, compared to 3 decimal places.
        Assert.Equal(-16f, map._mapAllScroll.localPosition.x, 3);
        // Play from this spot starts no scene loading and leaves CurrentLevelId at 1.
        Pointer.Tap(map._BtnPlay);
        Run(2f);
        Assert.Null(SceneLoading2.current);
        Assert.Equal(1, GameData.Instance.CurrentLevelId);
        Pointer.Tap(map._BtnLeft);
        Run(0.6f);
        // One step left, then level 2 is played and left three times. The rate-us pop-up appears
        // only when returning after the third play.
        for (int play = 1; play <= 3; play++)
        {
            Pointer.Tap(Open<Map>()._BtnPlay);
            Run(7f);
            Assert.Equal("L2SpaEtc", ActiveScene);
            Assert.Equal(2, GameData.Instance.CurrentLevelId);
            MySceneManager.Instance.replaceSceneNoAds("Map");
            Run(5f);
            Assert.Equal(play == 3, Open<RateUsManager>() != null);
        }

        // The unlock event greys level 5 (index 4) no longer, on the live map and without
        // reloading it.
        UnlockManager.instance.isLevelsUnlocked = true;
        Messenger.DispatchEvent("event_unlock_levels");
        Assert.False(Grey(Open<Map>()._levelInfos[4]));
        AssertNoErrors();
    }
}

public class HudTests : GameTest
{
    [Fact]
    public void HudButtonsTakePhotoGoHomeOnConfirmToggleMusicAndOpenStore()
    {
        Scenes.RegisterSceneLoading();
        RegisterPopComm();
        RegisterPhotoBox();
        RegisterStore();
        Scenes.MainCamera();
        SceneManager.RegisterScene("Map", () => { Scenes.MainCamera(); PublicHud(); });
        LevelPublicUIBtn level = LevelHud();

        // The photo box opens from the camera button, and its Close button removes it.
        Pointer.Tap(level._BtnCamera);
        Run(1.5f);
        Pointer.Tap(Live<PhotoBoxManager>("PopUp/Close"));
        Run(1f);
        Assert.Null(Open<PhotoBoxManager>());
        // Home from a level asks for confirmation first. Only Confirm leads to the map.
        Pointer.Tap(level._BtnHome);
        Run(1f);
        Pointer.Tap(Live<PopCommManager>("PopUp/Confirm"));
        Run(6f);
        Assert.Equal("Map", ActiveScene);

        PublicUIButtonManager hud = Open<PublicUIButtonManager>();
        // One tap mutes the AudioListener and shows the off icon.
        Pointer.Tap(hud._BtnMusic);
        Assert.Equal(0f, AudioListener.volume);
        Assert.True(hud._musicOffImg.gameObject.activeSelf);
        Assert.False(hud._musicOnImg.gameObject.activeSelf);
        Pointer.Tap(hud._BtnStore);
        Run(1f);
        Pointer.Tap(Live<StoreManager>("Store/Close"));
        Run(1f);
        Assert.Null(Open<StoreManager>());
        // Home on the map's HUD leads to the Home scene, again through the confirm pop-up.
        Pointer.Tap(hud._BtnHome);
        Run(1f);
        Pointer.Tap(Live<PopCommManager>("PopUp/Confirm"));
        Run(6f);
        Assert.Equal("Home", ActiveScene);
        AssertNoErrors();

        // The mute setting is read back as off after a restart.
        Restart();
        GameData.Instance.loadDatas();
        Assert.False(GameData.Instance.AudioOn);
    }
}

public class StoreTests : GameTest
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts with the store prefabs
    /// registered and a camera.
    /// </summary>
    public StoreTests()
    {
        RegisterStore();
        Scenes.MainCamera();
    }

    [Fact]
    public void StoreAsksForEachProductSkipsOwnedOnesAndUnlocksOnAPaidPurchase()
    {
        // With levels already owned, btn_level shows at half grey and a tap on it asks for
        // nothing. That is why Asked holds only the decoration and ads ids.
        UnlockManager.instance.isLevelsUnlocked = true;
        PaidStore store = new PaidStore();
        bool closed = false;
        int unlocks = 0;
        Messenger.AddListener("event_unlock_full", () => unlocks++);
        StoreManager.ShowStore(() => closed = true);
        Run(1f);
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1), Live<StoreManager>("Store/btn_level").GetComponent<Image>().color);
        Assert.Equal(Color.white, Live<StoreManager>("Store/btn_noads").GetComponent<Image>().color);
        foreach (string button in new[] { "btn_decoration", "btn_noads", "btn_level" })
        {
            Pointer.Tap(Live<StoreManager>("Store/" + button));
            Run(2.1f);
        }
        Assert.Equal(new[] { AppConfigs.Iapid_Decoration, AppConfigs.Iapid_Ads }, store.Asked);

        // The loading mask shows the moment the paid full version is tapped. After 1 s the store
        // has closed, the close callback has run and the unlock event has fired once. The mask is
        // gone 1.5 s later.
        store.Paid = true;
        Pointer.Tap(Live<StoreManager>("Store/btn_fullVersion"));
        Assert.NotNull(Open<LoadingMask>());
        Run(1f);
        Assert.True(closed);
        Assert.Equal(1, unlocks);
        Assert.Null(Open<StoreManager>());
        Run(1.5f);
        Assert.Null(Open<LoadingMask>());
        // A mask shown again while the last one waits to go: each goes on its own.
        LoadingMask.Show();
        LoadingMask.Remove(1f);
        LoadingMask.Show();
        Run(1.1f);
        // This Remove has no delay, and 0.1 s later no mask is left.
        LoadingMask.Remove();
        Run(0.1f);
        Assert.Null(Open<LoadingMask>());
        AssertNoErrors();

        // The full unlock is read back as saved after a restart.
        Restart();
        UnlockManager.instance.loadData();
        Assert.True(UnlockManager.instance.isFullUnlocked);
    }

    [Fact]
    public void MiniStoreSellsItemOrFullOrSwitchesToStoreAndFreeWithoutAdUnlocksNothing()
    {
        PaidStore store = new PaidStore();
        bool unlocked = false;
        // Nothing is paid here, so none of these taps sells anything.
        StoreManager.ShowMiniStore(StoreManager.MiniStoreType.LEVEL_SCENE, "Level_3", () => unlocked = true);
        Run(1f);
        // Free without watching an ad unlocks nothing, and the store stays open.
        Pointer.Tap(Live<StoreManager>("miniStore/btn_free"));
        Run(1f);
        Assert.False(unlocked);
        Assert.NotNull(Open<StoreManager>());
        foreach (string button in new[] { "btn_thing", "btn_miniFull" })
        {
            Pointer.Tap(Live<StoreManager>("miniStore/" + button));
            Run(2.1f);
        }
        // btn_store hides the mini panel and opens the main store, whose decoration button is
        // asked in turn.
        Pointer.Tap(Live<StoreManager>("miniStore/btn_store"));
        Run(1f);
        Assert.False(Live<StoreManager>("miniStore").activeSelf);
        Pointer.Tap(Live<StoreManager>("Store/btn_decoration"));
        Assert.Equal(new[] { AppConfigs.Iapid_Levels, AppConfigs.Iapid_Full, AppConfigs.Iapid_Decoration }, store.Asked);
        AssertNoErrors();
    }

    [Fact]
    public void RestoreFindingNothingKeepsStoreOpen_ARestoreUnlocksUpToTheFullVersion()
    {
        // Owned lists three product ids, but the store answers with them only once Paid is set.
        PaidStore store = new PaidStore { Owned = AppConfigs.Iapid_Levels + "," + AppConfigs.Iapid_Full + "," + AppConfigs.Iapid_Ads };
        StoreManager.ShowStore();
        Run(1f);
        Pointer.Tap(Live<StoreManager>("Store/btn_restore"));
        // An unpaid restore finds nothing. The store stays open and nothing is unlocked.
        Run(2.1f);
        Assert.NotNull(Open<StoreManager>());
        Assert.False(UnlockManager.instance.isLevelsUnlocked);

        store.Paid = true;
        Pointer.Tap(Live<StoreManager>("Store/btn_restore"));
        Run(1f);
        Assert.Null(Open<StoreManager>());
        Assert.True(UnlockManager.instance.isLevelsUnlocked);
        Assert.True(UnlockManager.instance.isFullUnlocked);
        // The ads id is in Owned, yet isAdsUnlocked stays false.
        Assert.False(UnlockManager.instance.isAdsUnlocked);
        AssertNoErrors();
    }
}

public class LockTests : GameTest
{
    [Fact]
    public void LockedToolStaysLockedWithoutAdAndAnUnlockEventFreesItForGood()
    {
        Scenes.MainCamera();
        Prefab("particles_dress1");
        L4CompeteUI ui = SecondTray();
        // Given 0.1 s, the UI has put a LockIcon with a lock image on shade2 only.
        Run(0.1f);
        BaseTool free = ui.toolsPlate2nd.transform.GetChild(0).GetComponent<BaseTool>();
        BaseTool tool = ui.toolsPlate2nd.transform.GetChild(1).GetComponent<BaseTool>();
        LockIcon icon = tool.GetComponent<LockIcon>();
        Assert.Null(free.GetComponent<LockIcon>());
        Assert.NotNull(icon.lockImg);

        // Without an ad the tool stays locked and cannot be dragged.
        Pointer.Tap(tool);
        Run(1f);
        Assert.True(icon.isLocked);
        Assert.False(tool.drag.enabled);
        // The event frees the tool at once, without waiting on Run.
        Messenger.DispatchEvent("event_unlock_decoration");
        Assert.False(icon.isLocked);
        Assert.True(tool.IsToolEnable() && tool.drag.enabled);
        AssertNoErrors();

        // After a restart and loadData, a fresh tray puts no lock on shade2, showing that the
        // unlock was saved.
        Restart();
        UnlockManager.instance.loadData();
        tool = SecondTray().toolsPlate2nd.transform.GetChild(1).GetComponent<BaseTool>();
        Run(0.1f);
        Assert.Null(tool.GetComponent<LockIcon>());
        Assert.True(tool.drag.enabled);
    }
}

public class SceneLockTests : GameTest
{
    [Fact]
    public void SceneLockOffersTheLevelGoesOnALevelsPurchaseAndMapButtonLeaves()
    {
        Scenes.RegisterSceneLoading();
        RegisterStore();
        Scenes.MainCamera();
        // Kept only for its constructor, which installs the paid store.
        new PaidStore { Paid = true };
        // The lock on level 3 brings up the mini store. Buying the item there removes both the
        // lock and the store, and calls the removed callback.
        ScenLockedController first = SceneLock(3);
        bool removed = false;
        first.removed = () => removed = true;
        Run(1.5f);
        Assert.True(Live<StoreManager>("miniStore").activeSelf);
        Pointer.Tap(Live<StoreManager>("miniStore/btn_thing"));
        Run(1f);
        Assert.True(removed);
        Assert.Null(Open<ScenLockedController>());
        Assert.Null(Open<StoreManager>());

        SceneLock(4);
        Run(1.5f);
        // With the mini store closed, the map button on the lock leads to the Map scene.
        Pointer.Tap(Live<StoreManager>("miniStore/Close"));
        Pointer.Tap(Live<ScenLockedController>("btnMap"));
        Run(5f);
        Assert.Equal("Map", ActiveScene);
        AssertNoErrors();
    }
}

public class DialogTests : GameTest
{
    /// <summary>
    /// These collect the ids that the dialog passes to its played and stopped callbacks.
    /// </summary>
    readonly List<int> m_played = new List<int>();
    readonly List<int> m_stopped = new List<int>();
    bool m_ended;

    public DialogTests()
    {
        RegisterDialogPop();
        Scenes.MainCamera();
        // The constructor runs before each test, so every test starts with this dialog just shown.
        DialogPopManager.Show("DUG1001/DialogConfigLevel_story1", () => m_ended = true, m_played.Add, m_stopped.Add);
    }

    static string Words { get { return Live<DialogPopManager>("pushOut/TalkText").GetComponent<Text>().text; } }

    [Fact]
    public void DialogShowsEachPageForItsTimeThenEnds_ChoiceReportsTheAnswer()
    {
        // Page 1 shows at 1 s, and page 2 has replaced it at 5 s, with page 1 reported as stopped.
        // The dialog has ended and closed by 9 s.
        Run(1f);
        Assert.Equal("What a sunny day for a drive!", Words);
        Assert.Equal(new[] { 1 }, m_played);
        Run(4f);
        Assert.Equal("Let's go to the city.", Words);
        Assert.Equal(new[] { 1, 2 }, m_played);
        Assert.Equal(new[] { 1 }, m_stopped);
        Run(4f);
        Assert.True(m_ended);
        Assert.Null(Open<DialogPopManager>());

        new GameObject("Canvas");
        GameObject prefab = Tree("DialogChoose", "1yes", "2no");
        At(prefab, "1yes").AddComponent<Text>();
        At(prefab, "2no").AddComponent<Text>();
        At(prefab, "1yes").AddComponent<UIButtonDown>();
        At(prefab, "2no").AddComponent<UIButtonDown>();
        prefab.AddComponent<DialogChooseContral>();
        Register(prefab);
        DialogChooseContral choose = DialogChooseContral.ShowDialogChoose();
        choose.setWords("Yes", "No");
        bool? chosen = null;
        choose._Callback = b => chosen = b;
        // Given 0.7 s, the words set on the choice are shown. A tap on "1yes" reports true and
        // closes it.
        Run(0.7f);
        Assert.Equal("No", choose.transform.Find("2no").GetComponent<Text>().text);
        Pointer.Tap(choose.transform.Find("1yes"));
        Run(1.3f);
        Assert.True(chosen);
        Assert.Null(Open<DialogChooseContral>());
        AssertNoErrors();
    }

    [Fact]
    public void TapSkipsTheShownPageButNotOneStillScalingIn()
    {
        // A tap at 0.4 s, while the page is still scaling in, stops nothing.
        Run(0.4f);
        Pointer.Tap(Live<DialogPopManager>("pushOut/skip"));
        Assert.Empty(m_stopped);
        Run(0.5f);
        // At 0.9 s the tap stops page 1. Page 2 shows 1.3 s later, at 2.2 s in all, well before
        // the 5 s it takes untouched.
        Pointer.Tap(Live<DialogPopManager>("pushOut/skip"));
        Assert.Equal(new[] { 1 }, m_stopped);
        Run(1.3f);
        Assert.Equal("Let's go to the city.", Words);
        AssertNoErrors();
    }
}

public class PhotoBoxTests : GameTest
{
    [Fact]
    public void PhotoBoxCapturesTheScreenAndDownloadSavesItToTheAlbum()
    {
        Camera camera = Scenes.MainCamera();
        RegisterPhotoBox();
        PhotoBoxManager.Show();
        Run(2f);
        // The captured texture is as wide as the screen. The camera's cullingMask reads −1, with
        // every layer set.
        Assert.Equal(Screen.width, Open<RawImage>().texture.width);
        Assert.Equal(-1, camera.cullingMask);
        Assert.True(File.Exists(Application.persistentDataPath + "/screenshot.png"));

        // Download puts one file in the Album folder, byte for byte the saved screenshot, and logs
        // the saved message.
        string log = Logged(() => Pointer.Tap(Live<PhotoBoxManager>("PopUp/Download")));
        string[] album = Directory.GetFiles(Application.persistentDataPath + "/Album", "*", SearchOption.AllDirectories);
        Assert.Equal(File.ReadAllBytes(Application.persistentDataPath + "/screenshot.png"), File.ReadAllBytes(Assert.Single(album)));
        Assert.Contains("Photo saved in album.", log);
        AssertNoErrors();
    }
}

public class RateUsTests : GameTest
{
    [Fact]
    public void RateUsCancelClosesOnTheSecondTap_ConfirmRatesAndIsRemembered()
    {
        Scenes.MainCamera();
        RegisterRateUs();
        RateUsManager.Show();
        Run(1f);
        // The first Cancel leaves the pop-up open; the second closes it.
        Pointer.Tap(Live<RateUsManager>("PopUp/Cancel"));
        Run(1f);
        Assert.NotNull(Open<RateUsManager>());
        Pointer.Tap(Live<RateUsManager>("PopUp/Cancel"));
        Run(1f);
        Assert.Null(Open<RateUsManager>());

        RateUsManager.Show();
        Run(1f);
        // Confirm logs the rate-us call and closes the pop-up. The touch is read back as saved
        // after a restart.
        string log = Logged(() => Pointer.Tap(Live<RateUsManager>("PopUp/Confirm")));
        Run(1f);
        Assert.Contains("rate us", log);
        Assert.Null(Open<RateUsManager>());
        AssertNoErrors();

        Restart();
        GameData.Instance.loadDatas();
        Assert.True(GameData.Instance.touchedRateUs);
    }
}

public class PopupTests : GameTest
{
    [Fact]
    public void ConfirmPopupRunsActionOnlyOnConfirm_LevelPopClosesAfterItsVoice()
    {
        Scenes.MainCamera();
        RegisterPopComm();
        int confirmed = 0;
        // Two Shows in a row leave a single pop-up. After one Cancel none is open, and neither
        // action has run.
        PopCommManager.Show(1, () => confirmed++);
        PopCommManager.Show(2, () => confirmed += 10);
        Run(1f);
        Pointer.Tap(Live<PopCommManager>("PopUp/Cancel"));
        Run(1f);
        Assert.Null(Open<PopCommManager>());
        PopCommManager.Show(2, () => confirmed++);
        Run(1f);
        Pointer.Tap(Live<PopCommManager>("PopUp/Confirm"));
        Run(1f);
        Assert.Equal(1, confirmed);
        Assert.Null(Open<PopCommManager>());
        // A pop-up shown with no action changes nothing on Confirm.
        PopCommManager.Show(3);
        Run(1f);
        Pointer.Tap(Live<PopCommManager>("PopUp/Confirm"));
        Run(1f);
        Assert.Equal(1, confirmed);
        // Two fingers on Confirm at once run the action once.
        PopCommManager.Show(2, () => confirmed++);
        Run(1f);
        UIButtonDown ok = Live<PopCommManager>("PopUp/Confirm").GetComponent<UIButtonDown>();
        // Two presses before any time passes still run the action only once, taking confirmed from
        // 1 to 2.
        ok.OnPointerDown(null);
        ok.OnPointerDown(null);
        Run(1f);
        Assert.Equal(2, confirmed);

        GameObject levelPop = Tree("LevelPop", "PopUp/img");
        levelPop.AddComponent<LevelPopManager>()._levelImg = At(levelPop, "PopUp/img").GetComponent<Image>();
        Register(levelPop);
        // The voice clip lasts 1 s. The pop-up is still open at 0.5 s and has closed, with its
        // callback run, by 2 s.
        Resources.RegisterPrefab("LevelPop/level2", Scenes.Clip("level2", 1f));
        bool closed = false;
        LevelPopManager.ShowLevelPop("level2", () => closed = true);
        Run(0.5f);
        Assert.NotNull(Open<LevelPopManager>());
        Run(1.5f);
        Assert.True(closed);
        Assert.Null(Open<LevelPopManager>());
        AssertNoErrors();
    }
}

public class SavedProgressTests : GameTest
{
    [Fact]
    public void ProgressAndSettingsSurviveARestartAndOutfitsSurviveASceneChange()
    {
        GameData data = GameData.Instance;
        data.completeLevel(2, 1);
        data.setCharacterPosition(3);
        data.setAudioOn(false);
        data.setFirstRun(false);
        // After three calls, checkShowRateUs answers true once and false after that.
        for (int i = 0; i < 3; i++) data.setRateUsNum();
        Assert.True(data.checkShowRateUs());
        Assert.False(data.checkShowRateUs());
        DressData.Instance.setData("necklace", 2);
        // Outfit data set before a scene load is still there after it.
        SceneManager.LoadScene("L3Medic");
        Run(0.1f);
        Assert.Equal(2, DressData.Instance.getdata("necklace"));

        Restart();
        data = GameData.Instance;
        data.loadDatas();
        // After a restart, level 2 reads complete and level 1 does not. The position, audio and
        // first-run settings come back as they were set.
        Assert.True(data.isLevelComplete(2));
        Assert.False(data.isLevelComplete(1));
        Assert.Equal(3, data.CharacterSitLevelId);
        Assert.Equal(4, data.MaxCompleteLevel);
        Assert.False(data.AudioOn);
        Assert.False(data.isFirstRun());
    }
}
