/*
 * Overlay that blocks an item until it is unlocked. The item is unlocked by a rewarded
 * interstitial ad, or by an unlock broadcast for its store category. While enabled it listens to
 * three messenger events, and each of them funnels into SetUnlocked. SetUnlocked saves the unlock
 * under unlockTime and id, destroys the lock image and raises UnlockedAction. The lock image is
 * built only by SetLocked, and Start calls it only when isLocked was already true.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// 锁图标
/// 玩家未解锁对应的工具或场景的时候需要显示LockIcon出来提示玩家需要解锁
public class LockIcon : MonoBehaviour, IPointerClickHandler
{
    /// <summary>
    /// Passed with unlockTime to UnlockManager.SaveUnlock as the key for this unlock.
    /// </summary>
    [Header("Unlock Settting")]
    public string id;

    public Sprite lockSprite;

    public UnlockManager.UnLockTime unlockTime;

    /// <summary>
    /// Local offset of the generated lock image relative to this icon, applied in SetLocked.
    /// </summary>
    public Vector2 lockImgPos;
    public float lockImgScale = 1;

    public int unlockCoins = 200;
    public string clothImagePath = string.Empty;
    protected Image m_lockImg;
    public Image lockImg
    {
        get { return m_lockImg; }
        set { m_lockImg = value; }
    }
    /// <summary>
    /// Must be set before Start for the lock image to be created automatically, and SetLocked
    /// itself never sets it.
    /// </summary>
    private bool m_isLocked;
    public bool isLocked
    {
        get { return m_isLocked; }
        set { m_isLocked = value; }
    }
    /// <summary>
    /// Chooses which broadcasts unlock this icon: DECORATION reacts to the decoration event, and
    /// both level types react to the levels event.
    /// </summary>
    protected StoreManager.MiniStoreType m_shopType = StoreManager.MiniStoreType.DECORATION;
    public StoreManager.MiniStoreType shopType
    {
        get { return m_shopType; }
        set { m_shopType = value; }
    }
    public event Action<LockIcon> UnlockedAction;
    /// <summary>
    /// Listeners are added here and removed in OnDisable with the same delegates, so a disabled
    /// icon ignores unlock broadcasts.
    /// </summary>
    private void OnEnable()
    {
        Messenger.AddListener("event_unlock_levels", UnLockLevels);
        Messenger.AddListener("event_unlock_decoration", UnLockTools);
        Messenger.AddListener("event_unlock_full", UnLockFull);
    }

    private void OnDisable()
    {
        Messenger.RemoveListener("event_unlock_levels", UnLockLevels);
        Messenger.RemoveListener("event_unlock_decoration", UnLockTools);
        Messenger.RemoveListener("event_unlock_full", UnLockFull);
    }



    // Use this for initialization
    void Start()
    {
        if (m_isLocked)
        {
            SetLocked();
        }
    }

    /// <summary>
    /// Clicks on an unlocked icon do nothing; a locked icon plays a sound and may offer the ad.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if (m_isLocked)
        {
           

            AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/UI/button36");
            // A press counts as a tap if no drag happened, or if the drag was tiny: frame delta
            // under 1.1 and total travel under 12. For example, press at (100,100) and release at
            // (108,100) gives a distance of 8, which passes.
            if (!eventData.dragging || (eventData.delta.magnitude < 1.1f && Vector2.Distance(eventData.pressPosition, eventData.position) < 12f))
            {
               
                GameObject canvasGO = GameObject.Find("/TopCanvas");
                if (canvasGO == null)
                    canvasGO = GameObject.Find("/Canvas");

                // Unlocks only when the ad callback reports true; a false result leaves the icon
                // locked.
                PluginManager.Instance.ShowInterstitialRewardAd((bool flag) =>
                {
                    if (flag)
                    {
                        SetUnlocked();
                    }
                });
            }
        }
    }

    private void OnAdsFailedHandler(AdType adType)
    {
        Debug.Log("OnAdsFailedHandler===" + adType);
        if (adType == AdType.AdTypeInterstitialAds)
        {
            Debug.Log("OnAdsFailedHandler===in");
            PluginManager.Instance.internalSDk.popAlertDialog("Unlocking requires an internet connection yet it seems like you are not connected to the internet. Please check your settings or try again later.");
            removeInterstitialListen();
        }
    }
    private void OnAdsShowHandler(AdType adType)
    {
        Debug.Log("OnAdsShowHandler===" + adType);
        if (adType == AdType.AdTypeInterstitialAds)
        {
            Debug.Log("OnAdsShowHandler===" + adType);
        }
    }
    /// <summary>
    /// Unlocks after an interstitial closes and then drops the show and remove subscriptions, so a
    /// later ad does not unlock again.
    /// </summary>
    private void OnAdsRemovedHandler(AdType adType)
    {
        if (adType == AdType.AdTypeInterstitialAds)
        {
            SetUnlocked();
            removeInterstitialListen();
        }
    }

    void removeInterstitialListen()
    {
        PluginManager.Instance.OnAdsShowHandler -= OnAdsShowHandler;
        PluginManager.Instance.OnAdsRemoveHandler -= OnAdsRemovedHandler;
    }

    void UnLockLevels()
    {
        if (m_shopType == StoreManager.MiniStoreType.LEVEL_SCENE || m_shopType == StoreManager.MiniStoreType.LEVEL_TOOL)
        {
            SetUnlocked();
        }
    }
    void UnLockTools()
    {
        if (m_shopType == StoreManager.MiniStoreType.DECORATION)
        {
            SetUnlocked();
        }
    }
    void UnLockFull()
    {
        SetUnlocked();
    }

    /// <summary>
    /// Unlocks only when the video was watched to the end, that is, when it was not skipped.
    /// </summary>
    private void OnAdsRewardHandler(string itemName, int amount, bool isSkipped)
    {
        //视频广告未看完不奖励
        if (!isSkipped)
        {
            SetUnlocked();
        }
    }

    /// <summary>
    /// Saves the unlock on every call, even if the icon is already unlocked. UnlockedAction then
    /// receives this icon so listeners know which item opened.
    /// </summary>
    public void SetUnlocked()
    {
        UnlockManager.instance.SaveUnlock(unlockTime, id);
        if (m_lockImg)
        {
            Destroy(m_lockImg.gameObject);
            m_lockImg = null;
        }
        m_isLocked = false;
        if (UnlockedAction != null)
        {
            UnlockedAction(this);
        }
    }
    /// <summary>
    /// Does nothing if an image already exists or no lockSprite is assigned. raycastTarget is off
    /// so the overlay does not intercept clicks meant for the icon.
    /// </summary>
    public void SetLocked()
    {
        if (m_lockImg == null)
        {
            if ((lockSprite != null))
            {
                GameObject go = new GameObject("lockImg");
                m_lockImg = go.AddComponent<Image>();
                m_lockImg.raycastTarget = false;

                m_lockImg.sprite = lockSprite;

                // Parented first so the position and scale below are local to this icon;
                // SetNativeSize then sizes the overlay from the sprite.
                m_lockImg.rectTransform.SetParent(transform);
                m_lockImg.rectTransform.localPosition = new Vector3(lockImgPos.x, lockImgPos.y, 0);
                m_lockImg.rectTransform.localScale = Vector3.one * lockImgScale;
                m_lockImg.SetNativeSize();
            }
        }
    }
}
