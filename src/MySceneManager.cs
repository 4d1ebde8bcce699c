/*
 * Persistent singleton that changes scenes and shows interstitial ads. replaceSceneNoAds can wait
 * first, then stops all audio, broadcasts EVENT_REPLACE_SCENE and spawns a SceneLoading2 loader
 * that loads the target scene and reports it by name once the loader is removed. A separate path
 * paints the screen black, shows a BlockLayer and, after 0.3 seconds, tries an interstitial ad,
 * clearing the block when the ad is dismissed or fails to show.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class MySceneManager : MonoBehaviour
{
    public const string EVENT_REPLACE_SCENE = "event_replace_scene";
    public static string[] LevelScenes = { "L1IsDress", "L2SpaEtc", "L3Medic", "L4MakeEz", "L5Clean"};
    public const string HomeScene = "Home";
    public const string StoryScene = "StoryPage";
    public const string MapScene = "Map";
    public const string Training_RunScene = "Level1_Run";
    public const string Training_BicycleScene = "Level1_Bicycle";

    static MySceneManager m_instance = null;

    public static MySceneManager Instance
    {
        get{ 
            // AddComponent runs Awake at once, which stores the new component in m_instance, so
            // later calls return that same object.
            if(m_instance == null)
            {
                GameObject go = new GameObject("[MySceneManager]");

                return go.AddComponent<MySceneManager>();
            }

            return m_instance;
        }
    }

    // Use this for initialization
    void Awake()
    {
        // Keeps only the first instance; any later copy destroys its own GameObject before it can
        // replace m_instance.
        if (m_instance != null)
        {
            Object.Destroy(gameObject);
            return;
        }

        m_instance = this;

        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {

    }

    void ShowBlackScreen()
    {
        // Runs only when neither unlock flag is set, so unlocked players never see the black
        // screen or the ad.
        if (!UnlockManager.instance.isFullUnlocked && !UnlockManager.instance.isAdsUnlocked)
        {
            GL.Clear(true, true, Color.black);
            BlockLayer.Show();
            StartCoroutine(checkShowIntAds());
        }
    }

    IEnumerator checkShowIntAds()
    {
        yield return new WaitForSeconds(0.3f);
        // If the ad is shown, the block waits for the removal callback; if not, it is cleared at
        // once through the same handler.
        if (PluginManager.Instance.adsPlugin.ShowAd((int)AdType.AdTypeInterstitialAds))
        {
            PluginManager.Instance.OnAdsWillRemoveHandler += OnAdsWillRemoveHandler;
        }
        else
        {
            OnAdsWillRemoveHandler(AdType.AdTypeInterstitialAds);
        }
    }

    void OnAdsWillRemoveHandler(AdType adType)
    {
        if (adType == AdType.AdTypeInterstitialAds)
        {
            DestoryBlackScreen();
            // Unsubscribing here makes the handler run once per ad shown.
            PluginManager.Instance.OnAdsWillRemoveHandler -= OnAdsWillRemoveHandler;
        }
    }

    void DestoryBlackScreen()
    {
        Debug.Log("DestoryBlackScreen==Gl.color");
        GL.Clear(true, true, Color.black);

        BlockLayer.Remove(0.1f);
    }

    public void replaceSceneNoAds(string nextScene, bool showLoading = true, float delay = 0, bool isShowInAd = false)
    {
        // For example, a delay of 1.5 waits 1.5 seconds in a coroutine, while 0 or a negative
        // value replaces the scene at once.
        if (delay > 0)
        {
            StartCoroutine(delayReplaceScene(nextScene, showLoading, delay, isShowInAd));
        }
        else
        {
            doReplaceScene(nextScene, showLoading, isShowInAd);
        }
    }

    IEnumerator delayReplaceScene(string nextScene, bool showLoading, float delay, bool isShowInAd)
    {
        yield return new WaitForSeconds(delay);

        doReplaceScene(nextScene, showLoading, isShowInAd);
    }

    void doReplaceScene(string nextScene, bool showLoading, bool isShowInAd)
    {
        AudioManager.Instance.StopAll(false);

        Messenger.DispatchEvent(EVENT_REPLACE_SCENE);

        GameObject go = GameObject.Instantiate(Resources.Load<GameObject>(GameData.Instance.projectPrivateSymbol + "/SceneLoading2"));
        Debug.Log("=====RSceneLoading2.current.OnRemovedBesides======" + nextScene);

        SceneLoading2 sl = go.GetComponent<SceneLoading2>();
        sl.delay = 0.5f;
        sl.isAutoLoad = true;
        sl.IsShowLoading = showLoading;
        sl.IsShowInsAd = isShowInAd;
        sl.nextScene = nextScene;
        sl.StartCoroutine(sl.ShowLoading());

        // Subscribed after ShowLoading has started, so the handler runs only when the loader is
        // removed.
        sl.OnRemoved += () =>
        {
            EventHelper.sendEventByScene(nextScene);
        };
    }
}
