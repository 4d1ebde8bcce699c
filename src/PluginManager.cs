/*
 * Persistent bridge to the native SDKs: ads, store, share/album, permission and the platform SDK.
 * Calls go to the plugin objects; the plugins answer by message to this object's callback
 * interface methods, as a native plugin does, and those raise the events that the game listens to.
 * Ad messages carry the AdType value, store messages the product id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PluginManager : MonoBehaviour, IAdsInterface, IIAPInterface, IInternalSDKInterface, IShareInterface, IPermissionInterface
{
	static PluginManager m_instance = null;

	public static PluginManager Instance
	{
		get
		{
			if (m_instance == null)
			{
				GameObject go = new GameObject("[PluginManager]");

				return go.AddComponent<PluginManager>();
			}

			return m_instance;
		}
	}

	public AdsPlugin adsPlugin;
	public StorePlugin storePlugin;
	public SharePlugin sharePlugin;
	public InternalSDK internalSDk;
	private PermissionPlugin m_permissionPlugin;

	public event Action<AdType> OnAdsShowHandler;
	public event Action<AdType> OnAdsWillRemoveHandler;
	public event Action<AdType> OnAdsRemoveHandler;
	public event Action<string, int, bool> OnAdsRewardHandler;

	public event Action<string> OnPurchaseSuccessEvent;
	public event Action<string[]> OnRestoreQuerySuccessEvent;
	public event Action OnStartIapEvent;
	public event Action OnEndIapEvent;

	public event Action OnImageSaveSuccessed;
	public event Action OnImageSaveFailed;

	/// <summary>
	/// Gets each permission answer: granted or not, and the request code.
	/// </summary>
	public Action<bool, string> OnPermissionAction;

	private bool m_isIap;
	private Action<string, int, bool> m_rewardCallBack;
	private Action<bool> m_interstitialCallBack;
	private List<Action<string>> m_networkCallBacks = new List<Action<string>>();

	void Awake()
	{
		m_instance = this;

		DontDestroyOnLoad(gameObject);

		adsPlugin = new AdsPlugin();
		storePlugin = new StorePlugin(name);
		sharePlugin = new SharePlugin(name);
		internalSDk = new InternalSDK(name);
		m_permissionPlugin = new PermissionPlugin(name);
	}

	/// <summary>
	/// Set when the full version or the ad removal is owned.
	/// </summary>
	public bool IsAdRemovedByIAP { get; set; }

	/// <summary>
	/// True while a purchase or a restore is under way.
	/// </summary>
	public bool isIap
	{
		get { return m_isIap; }
	}

	public void PurchaseById(string iapId, SkuType type)
	{
		storePlugin.Purchase(iapId, (int)type);
	}

	public void RestoreAllPurchases()
	{
		storePlugin.Restore();
	}

	/// <summary>
	/// cb gets the reward when a ready rewarded ad is watched; otherwise the cross-promotion shows
	/// and cb is not called.
	/// </summary>
	public void ShowRewardAdOrShowCrossIfRewardNotReady(Action<string, int, bool> cb)
	{
		if (adsPlugin.IsRewardReady())
		{
			m_rewardCallBack = cb;
			adsPlugin.ShowAd((int)AdType.AdTypeRewardedAds);
		}
		else
		{
			adsPlugin.ShowCross();
		}
	}

	/// <summary>
	/// cb gets true when the interstitial has been shown and closed, false at once when none shows.
	/// </summary>
	public void ShowInterstitialRewardAd(Action<bool> cb)
	{
		if (adsPlugin.ShowAd((int)AdType.AdTypeInterstitialAds))
		{
			m_interstitialCallBack = cb;
		}
		else
		{
			cb(false);
		}
	}

	public void RequestPermission()
	{
		m_permissionPlugin.RequestPermission();
	}

	/// <summary>
	/// cb is called once, when the network is reported ready.
	/// </summary>
	public void AddNetworkCheckCallBack(Action<string> cb)
	{
		m_networkCallBacks.Add(cb);
		internalSDk.checkNetwork();
	}

	private AdType ToAdType(string message)
	{
		return (AdType)int.Parse(message);
	}

	#region IAdsInterface
	public void OnAdsLoaded(string message)
	{
	}

	public void OnAdsFailed(string message)
	{
	}

	public void OnAdsWillCollapse(string message)
	{
		if (OnAdsWillRemoveHandler != null)
			OnAdsWillRemoveHandler(ToAdType(message));
	}

	public void OnAdsCollapsed(string message)
	{
		AdType adType = ToAdType(message);
		if (OnAdsRemoveHandler != null)
			OnAdsRemoveHandler(adType);
		if (adType == AdType.AdTypeInterstitialAds && m_interstitialCallBack != null)
		{
			Action<bool> cb = m_interstitialCallBack;
			m_interstitialCallBack = null;
			cb(true);
		}
	}

	public void OnAdsExpanded(string message)
	{
		if (OnAdsShowHandler != null)
			OnAdsShowHandler(ToAdType(message));
	}

	public void OnAdsClicked(string message)
	{
	}

	/// <summary>
	/// message is the rewarded item's name; one is given, not skipped.
	/// </summary>
	public void OnRewarded(string message)
	{
		if (m_rewardCallBack != null)
		{
			Action<string, int, bool> cb = m_rewardCallBack;
			m_rewardCallBack = null;
			cb(message, 1, false);
		}
		if (OnAdsRewardHandler != null)
			OnAdsRewardHandler(message, 1, false);
	}
	#endregion

	#region IIAPInterface
	public void OnPurchaseSuccess(string message)
	{
		if (OnPurchaseSuccessEvent != null)
			OnPurchaseSuccessEvent(message);
	}

	public void OnPurchaseFailed(string message)
	{
	}

	public void OnPurchaseCancelled(string message)
	{
	}

	public void OnRestoreFailed(string message)
	{
	}

	/// <summary>
	/// message holds the restored product ids joined by commas.
	/// </summary>
	public void OnRestoreQuerySuccess(string message)
	{
		if (OnRestoreQuerySuccessEvent != null)
			OnRestoreQuerySuccessEvent(message.Split(','));
	}

	public void OnRestoreSuccess(string message)
	{
	}

	public void OnRestoreCancelled(string message)
	{
	}

	public void OnNoRestore(string message)
	{
	}

	public void OnProductRequestBegin(string message)
	{
		m_isIap = true;
		if (OnStartIapEvent != null)
			OnStartIapEvent();
	}

	public void OnProductRequestEnd(string message)
	{
		m_isIap = false;
		if (OnEndIapEvent != null)
			OnEndIapEvent();
	}

	public void OnProductsNotReady(string message)
	{
	}

	public void OnProductsInfos(string message)
	{
	}

	public void OnSubscriptionStatus(string message)
	{
	}
	#endregion

	#region IInternalSDKInterface
	public void OnNetworkIsReady(string message)
	{
		List<Action<string>> callBacks = m_networkCallBacks;
		m_networkCallBacks = new List<Action<string>>();
		foreach (Action<string> cb in callBacks)
		{
			cb(message);
		}
	}

	public void OnUserDataIsReady(string message)
	{
	}

	public void OnRestoreUserDataSuccessfully(string message)
	{
	}

	public void OnRestoreUserDataFailed(string message)
	{
	}

	public void OnWillOpenWebview(string message)
	{
	}

	public void OnWillCloseWebview(string message)
	{
	}
	#endregion

	#region IShareInterface, IInternalSDKInterface
	public void OnShareSuccessed(string message)
	{
	}

	public void OnShareFailed(string message)
	{
	}
	#endregion

	#region IShareInterface
	public void OnSaveImageSuccessed(string message)
	{
		if (OnImageSaveSuccessed != null)
			OnImageSaveSuccessed();
	}

	public void OnSaveImageFailed(string message)
	{
		if (OnImageSaveFailed != null)
			OnImageSaveFailed();
	}
	#endregion

	#region IPermissionInterface
	public void onPermissionGranted(string requestCode)
	{
		if (OnPermissionAction != null)
			OnPermissionAction(true, requestCode);
	}

	public void onPermissionDenied(string requestCode)
	{
		if (OnPermissionAction != null)
			OnPermissionAction(false, requestCode);
	}
	#endregion
}
