/*
 * Runs a loading overlay that survives scene changes. ShowLoading fades it in, LoadScene loads
 * nextScene asynchronously, and RemoveLoading takes the overlay down either after an interstitial
 * ad closes or after fading it out. Each stage raises its event: OnLoadStart, OnLoading,
 * OnLoadEnd, then OnRemoved and OnRemovedBesides. With isAutoLoad set the stages chain on their
 * own, and current points at the live overlay until it is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Spine.Unity;


public class SceneLoading2 : MonoBehaviour
{
	public CanvasGroup group;
	public float delay;
    public float tweenTime=0.5f;
    public bool IsShowLoading =true;
    public string nextScene;
    public bool isAutoLoad;
    public bool IsShowInsAd;

    public Transform loadingContent;

	private AsyncOperation m_ao;
    public SkeletonGraphic _skeModel;
    public static SceneLoading2 current = null;

    /// <summary>
    /// Set once RemoveLoading starts, so LoadScene does not start it a second time.
    /// </summary>
    bool _isRemoveloading = false;

    public AsyncOperation asyncOperation
    {
        get { return m_ao; }
    }

    public event System.Action OnLoadStart;
    public event System.Action OnLoading;
    public event System.Action OnLoadEnd;
    public event System.Action OnRemoved;
    public event System.Action OnRemovedBesides;
    void Awake()
    {
        DontDestroyOnLoad( gameObject );
        SceneLoading2.current = this;
    }

    void Start()
	{
		loadingContent.gameObject.SetActive(false);
	}

	public IEnumerator ShowLoading()
	{
		group.alpha = 0;
		yield return new WaitForSeconds(delay);
        if (IsShowLoading)
        {
            group.alpha = 1;
            loadingContent.gameObject.SetActive(true);
            // The overlay stays fully visible for 2 s before OnLoadStart runs.
            yield return new WaitForSeconds(2f);
        }
        if(OnLoadStart!=null)
            OnLoadStart();
		if (isAutoLoad)
			StartCoroutine(LoadScene());
	}

	public IEnumerator LoadScene()
	{

        if (OnLoading != null)
			OnLoading();
        yield return new WaitForSeconds(1.0f);
        Debug.Log("=====RSceneLoading2.current.OnRemovedBesides+++");
		m_ao = SceneManager.LoadSceneAsync(nextScene);
		// Polls once per frame until the load finishes. m_ao is non-null only during this loop,
		// which is what Update checks.
		while (!m_ao.isDone)
		{
			yield return 0;
		}
		m_ao = null;
        Resources.UnloadUnusedAssets();

		if (OnLoadEnd != null)
			OnLoadEnd();

		if(isAutoLoad&&!_isRemoveloading)
		    StartCoroutine(RemoveLoading());
		
	}

	public IEnumerator RemoveLoading()
    {
        _isRemoveloading = true;
        Debug.Log("=====RSceneLoading2.current.OnRemovedBesides-----");
        // ShowAd is called only when ads are wanted and neither unlock flag is set. If it reports
        // an ad shown, removal waits for the ad-closing event instead of fading.
        if(IsShowInsAd && !UnlockManager.instance.isFullUnlocked&&!UnlockManager.instance.isAdsUnlocked&&PluginManager.Instance.adsPlugin.ShowAd((int)AdType.AdTypeInterstitialAds))
        {
            PluginManager.Instance.OnAdsWillRemoveHandler +=OnAdsWillRemoveHandler;
            transform.Find("AdCover").GetComponent<Image>().color = Color.black;
            group.alpha = 0;
            Debug.Log("=====IsShowInsAd && PluginManager.Instance.adsPlugin.ShowAd ((int)AdType.AdTypeInterstitialAds)");
            yield return new WaitForEndOfFrame();
        }
        else
        {
            // The skeleton and then the canvas fade out one after the other, each after a 0.2 s
            // delay. With the default tweenTime of 0.5 this takes 2 × (0.2 + 0.5) = 1.4 s.
            yield return _skeModel.DOFade(0,tweenTime).SetDelay(0.2f).WaitForCompletion();
            yield return group.DOFade(0,tweenTime).SetDelay(0.2f).WaitForCompletion();
            doRemoveLoading();
        }
    }

    void OnAdsWillRemoveHandler(AdType adType)
    {
        if (adType == AdType.AdTypeInterstitialAds)
        {
            Debug.Log("=====OnAdsWillRemoveHandler-----");
            doRemoveLoading();
            // Unsubscribes so later interstitials no longer reach this overlay.
            PluginManager.Instance.OnAdsWillRemoveHandler -=OnAdsWillRemoveHandler;
        }
    }

    public void doRemoveLoading()
    {
        // Destroy takes effect at the end of the frame, so the events below still run on this
        // object.
        Destroy(gameObject);
        SceneLoading2.current = null;
        if (OnRemoved != null)
        {
            OnRemoved();
        }
        if (OnRemovedBesides != null)
        {
            OnRemovedBesides ();
        }
    }

	void Update()
	{
		if (m_ao != null)
			print("Loading scene ..." + m_ao.progress);
        else if(!string.IsNullOrEmpty(nextScene)&&PluginManager.Instance.isIap)
        {
            // When no load is running and a next scene is set, the overlay removes itself as soon
            // as PluginManager's isIap flag is true.
            Destroy(gameObject);
            SceneLoading2.current = null;
        }
	}
}
