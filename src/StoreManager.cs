/*
 * Shows a pop-up store in one of two panels. The main store buys the full version, levels,
 * decoration or ad removal, and restores purchases. The mini store serves one item: it can buy
 * that item, buy the full version, switch to the main store or unlock the item with a rewarded ad.
 * The static Show methods record the panel, item and callback before the pop-up is created, and
 * Awake and the button binding read that static state. Purchase and restore results arrive as
 * PluginManager events, set UnlockManager flags, broadcast an unlock event through Messenger and
 * close the pop-up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class StoreManager : PopUpUIManager
{
    /// <summary>
    /// Chooses the panel Awake builds; any value other than MINI_STORE, including NONE, gets the
    /// main store.
    /// </summary>
    public enum StoreType
    {
        NONE = 0,
        STORE,//主商店
        MINI_STORE,//小商店：单个功能的购买
    }
    /// <summary>
    /// Only DECORATION is treated apart: every other value buys the levels product and shows the
    /// levels sprite on the item button.
    /// </summary>
    public enum MiniStoreType
    {
        NONE =0,
        DECORATION,//装饰 - 门厅
        LEVEL_SCENE,//关卡解锁 - 小关卡 - 场景
        LEVEL_TOOL,//关卡解锁 - 小关卡 - 道具
    }

    private Transform _miniStore;
    private Transform _Store;

    private Transform _btnFull;//全功能
    private Transform _btnLevel;//关卡
    private Transform _btnDecoration;//门厅装修
    private Transform _btnNoads;//去除广告
    private Transform _btnRestore;//恢复信息

    //小商店的购买按钮为和相应的大图标一样，无需设置
    private Transform _btnThing;//小图标，小商店跳转至主商店的按钮
    private Transform _btnStore;//主商店按钮
    private Transform _btnFree;//免费试用按钮


    /// <summary>
    /// Image tint that halves each colour channel at full opacity; it greys out buttons for
    /// products already owned.
    /// </summary>
    private Color _maskColor = new Color(0.5f, 0.5f, 0.5f, 1);

    /// <summary>
    /// Static, so ShowStore, ShowMiniStore or clickStore must set it before the instance reads it
    /// in Awake and AddBtnListener, and it keeps its value between openings.
    /// </summary>
    private static StoreType s_storeType = StoreType.NONE;

    /// <summary>
    /// 需要解锁的项目
    /// </summary>
    private static string s_rewardId;

    /// <summary>
    /// 跳转到小商店时，商品的类型
    /// </summary>
    private static MiniStoreType s_miniStoreType = MiniStoreType.NONE;

    /// <summary>
    /// 购买成功之后的回调
    /// </summary>
    private static System.Action _rewardCallBack;
    /// <summary>
    /// Opens the main store and hands cb to Show, unlike the mini store, which keeps its callback
    /// for the ad unlock.
    /// </summary>
    public static void ShowStore(System.Action cb = null)
    {
        s_storeType = StoreType.STORE;
        Show(GameData.Instance.projectPrivateSymbol + "/Store", cb);
    }

    /// <summary>
    /// 主要用于解锁关卡、装饰之类的，单个物品的购买/解锁
    /// </summary>
    /// <param name="ttype"></param>
    /// <param name="rewardId"></param>
    /// <param name="cb"></param>
    public static void ShowMiniStore(MiniStoreType ttype,string rewardId, System.Action cb)
    {
        // The statics must be set before Show, because Awake reads them to pick the panel; cb is
        // kept in _rewardCallBack, only OnUnlockItem calls it, and Show gets null.
        s_storeType = StoreType.MINI_STORE;
        s_rewardId = rewardId;
        s_miniStoreType = ttype;
        _rewardCallBack = cb;
        Show(GameData.Instance.projectPrivateSymbol + "/Store", null);
    }
    protected override void Awake()
    {
        _transform = transform;
        _gameObject = gameObject;

        Mask = _transform.Find("Mask").GetComponent<Image>();
        _Store = _transform.Find("Store");
        _miniStore = _transform.Find("miniStore");

        // Only the chosen panel's buttons are looked up, so the other panel's button fields stay
        // null until clickStore calls initStore.
        if (s_storeType == StoreType.MINI_STORE)
        {
            initMiniStore();
            PopUp = _miniStore;
        }
        else { initStore();PopUp = _Store; }
        PopUp.gameObject.SetActive(true);
        // Starts at zero scale so the tween below can grow it to full size.
        PopUp.localScale = Vector3.zero;

        // The mask starts fully transparent and fades to 0.3 alpha over 0.25 seconds, while the
        // panel scales in with OutBack over 0.3 seconds after a 0.2 second delay.
        Color t_color = Mask.color;
        t_color.a = 0;
        Mask.color = t_color;
        Mask.DOFade(0.3f, 0.25f);

        PopUp.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack).SetDelay(0.2f).OnComplete(delegate ()
        {

        });

        AudioManager.Instance.PlaySoundEffect(GameData.Instance.projectPrivateSymbol + "/UI/pop_up_open");
    }

    private void initStore()
    {
        _btnFull = _transform.Find("Store/btn_fullVersion");
        CloseBtn = _transform.Find("Store/Close");

        _btnLevel = _transform.Find("Store/btn_level");
        _btnDecoration = _transform.Find("Store/btn_decoration");
        _btnNoads = _transform.Find("Store/btn_noads");
        _btnRestore = _transform.Find("Store/btn_restore");

        // Tinting waits for the end of the frame in initStoreMask, so the first rendered frame
        // shows the prefab colours.
        StartCoroutine(initStoreMask());
    }
    IEnumerator initStoreMask()
    {
        yield return new WaitForEndOfFrame();
        // With the full version owned every button is greyed, restore included; otherwise only
        // products already owned are greyed and restore keeps its colour.
        if (UnlockManager.instance.isFullUnlocked)
        {
            // 全功能获取完毕，将所有按键置灰
            this._btnFull.GetComponent<Image>().color = _maskColor;
            this._btnLevel.GetComponent<Image>().color = _maskColor;
            this._btnDecoration.GetComponent<Image>().color = _maskColor;
            this._btnNoads.GetComponent<Image>().color = _maskColor;
            this._btnRestore.GetComponent<Image>().color = _maskColor;
        }
        else
        {
            if (UnlockManager.instance.isDecorationUnlocked)
            {
                this._btnDecoration.GetComponent<Image>().color = _maskColor;
            }
            if (UnlockManager.instance.isLevelsUnlocked)
            {
                this._btnLevel.GetComponent<Image>().color = _maskColor;
            }
            if (UnlockManager.instance.isAdsUnlocked)
            {
                this._btnNoads.GetComponent<Image>().color = _maskColor;
            }
        }
    }
    private void initMiniStore()
    {
        _btnFull = _transform.Find("miniStore/btn_miniFull");
        CloseBtn = _transform.Find("miniStore/Close");

        _btnThing = _transform.Find("miniStore/btn_thing");
        _btnStore = _transform.Find("miniStore/btn_store");
        _btnFree = _transform.Find("miniStore/btn_free");

        // Every type except DECORATION, including NONE, replaces the item button's sprite with
        // btn_levels.png when the loader's callback runs; decoration keeps the prefab sprite.
        if (s_miniStoreType != MiniStoreType.DECORATION)
        {
            ResourcesLoader.Instance.loadStreamingAssets<Sprite>(GameData.Instance.projectPrivateSymbol + "/Store/btn_levels.png",
            (obj) =>
            {
                _btnThing.GetComponent<Image>().sprite = obj as Sprite;
            });
        }
    }
    /// <summary>
    /// Override of the base hook; removeListener undoes exactly these four PluginManager
    /// subscriptions, so each pair must stay in step.
    /// </summary>
    protected override void addListener()
    {
        AddBtnListener();

        PluginManager.Instance.OnPurchaseSuccessEvent += OnPurchaseSuccess;
        PluginManager.Instance.OnRestoreQuerySuccessEvent += OnRestoreQuerySuccess;
        PluginManager.Instance.OnStartIapEvent += OnProductRequestBegin;
        PluginManager.Instance.OnEndIapEvent += OnProductRequestEnd;
    }
    private void AddBtnListener()
    {
        onButtonClick(CloseBtn, Close);
        // The mini store binds its four buttons without checking what is owned.
        if (s_storeType == StoreType.MINI_STORE)
        {
            onButtonClick(_btnFull, clickFull);
            onButtonClick(_btnThing, clickThing);
            onButtonClick(_btnStore, clickStore);
            onButtonClick(_btnFree, clickFree);
        }
        else
        {
            // With the full version owned no product button is bound, only Close. Otherwise owned
            // products are dropped from the list; for example, with levels owned, full,
            // decoration, no-ads and restore are bound and the greyed levels button does nothing.
            if (!UnlockManager.instance.isFullUnlocked)
            {
                List<Transform> t_list = new List<Transform>();
                t_list.Add(_btnFull);
                t_list.Add(_btnDecoration);
                t_list.Add(_btnLevel);
                t_list.Add(_btnNoads);
                t_list.Add(_btnRestore);
                if (UnlockManager.instance.isDecorationUnlocked)
                    t_list.Remove(_btnDecoration);
                if (UnlockManager.instance.isLevelsUnlocked)
                    t_list.Remove(_btnLevel);
                if (UnlockManager.instance.isAdsUnlocked)
                    t_list.Remove(_btnNoads);
                foreach (Transform temp in t_list)
                {
                    if (temp == _btnFull)
                        onButtonClick(_btnFull, clickFull);
                    else if (temp == _btnLevel)
                        onButtonClick(_btnLevel, clickLevel);
                    else if (temp == _btnDecoration)
                        onButtonClick(_btnDecoration, clickDecoration);
                    else if (temp == _btnNoads)
                        onButtonClick(_btnNoads, clickNoads);
                    else if (temp == _btnRestore)
                        onButtonClick(_btnRestore, clickRestore);
                }
            }
        }
    }
    protected override void removeListener()
    {
        RemoveBtnListener();

        PluginManager.Instance.OnPurchaseSuccessEvent -= OnPurchaseSuccess;
        PluginManager.Instance.OnRestoreQuerySuccessEvent -= OnRestoreQuerySuccess;
        PluginManager.Instance.OnStartIapEvent -= OnProductRequestBegin;
        PluginManager.Instance.OnEndIapEvent -= OnProductRequestEnd;
    }
    /// <summary>
    /// Unbinds all nine buttons whatever was bound, so it must run while the fields still point at
    /// the old panel; clickStore calls it before initStore replaces _btnFull and CloseBtn.
    /// </summary>
    private void RemoveBtnListener()
    {
        removeButtonClick(CloseBtn, Close);
        removeButtonClick(_btnFull, clickFull);
        removeButtonClick(_btnLevel, clickLevel);
        removeButtonClick(_btnDecoration, clickDecoration);
        removeButtonClick(_btnNoads, clickNoads);
        removeButtonClick(_btnRestore, clickRestore);
        removeButtonClick(_btnThing, clickThing);
        removeButtonClick(_btnStore, clickStore);
        removeButtonClick(_btnFree, clickFree);
    }

    private void clickFull()
    {
        PluginManager.Instance.PurchaseById(AppConfigs.Iapid_Full, SkuType.Managed);
    }

    private void clickLevel()
    {
        PluginManager.Instance.PurchaseById(AppConfigs.Iapid_Levels, SkuType.Managed);
    }
    //门厅
    private void clickDecoration()
    {
        PluginManager.Instance.PurchaseById(AppConfigs.Iapid_Decoration, SkuType.Managed);
    }
    private void clickNoads()
    {
        PluginManager.Instance.PurchaseById(AppConfigs.Iapid_Ads, SkuType.Managed);
    }
    private void clickRestore()
    {
        PluginManager.Instance.RestoreAllPurchases();
    }

    //小商店购买单个物品
    private void clickThing()
    {
        // LEVEL_SCENE, LEVEL_TOOL and NONE all buy the whole levels product rather than a single
        // item.
        if (s_miniStoreType == MiniStoreType.DECORATION)
            clickDecoration();
        else
            clickLevel();
    }
    private void clickStore()
    {
        // Shrinks the mini panel, then swaps to the main panel in the completion. s_storeType is
        // set to STORE first so AddBtnListener takes the main-store branch. Listeners are removed
        // before initStore overwrites the shared _btnFull and CloseBtn fields, and the main panel
        // then grows back in.
        PopUp.DOScale(Vector3.zero, 0.3f).SetEase(Ease.OutBack).SetDelay(0.2f).OnComplete(delegate ()
        {
            PopUp.gameObject.SetActive(false);

            s_storeType = StoreType.STORE;
            PopUp = _Store;
            PopUp.localScale = Vector3.zero;
            RemoveBtnListener();
            initStore();
            AddBtnListener();
            PopUp.gameObject.SetActive(true);

            PopUp.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack).SetDelay(0.2f).OnComplete(delegate ()
            {

            });
        });
    }
    private void clickFree()
    {
        // Without a reward id the button does nothing; the id is checked only here, and the reward
        // itself goes to the stored callback.
        if (string.IsNullOrEmpty(s_rewardId)) return;
        PluginManager.Instance.ShowRewardAdOrShowCrossIfRewardNotReady(OnAdsRewardHandler);
    }
    private void OnAdsRewardHandler(string itemName, int amount, bool isSkipped)
    {
        // A skipped ad grants nothing and itemName and amount are ignored; a completed ad
        // unsubscribes the ad handlers, runs the callback and closes the store.
        if (!isSkipped)
        {
            RemoveAllListeners();
            OnUnlockItem();
        }
    }
    private IEnumerator openAudio()
    {
        yield return new WaitForSeconds(0.2f);
        AudioManager.Instance.volume = 1;
    }
    private void OnAdsRemovedHandler(AdType adType)
    {
        if (adType == AdType.AdTypeNone)
        {
            RemoveAllListeners();
            OnUnlockItem();
        }
    }
    private void OnAdsFailedHandler(AdType adType)
    {
        if (adType == AdType.AdTypeNone)
        {
            RemoveAllListeners();

            CancelInvoke("Timeout");
        }
    }
    private void OnAdsShowHandler(AdType adType)
    {
        if (adType == AdType.AdTypeNone)
        {
            PluginManager.Instance.OnAdsShowHandler -= OnAdsShowHandler;
            CancelInvoke("Timeout");
        }
    }
    private void Timeout()
    {
        RemoveAllListeners();
    }
    /// <summary>
    /// Detaches the three ad handlers from PluginManager so later ad events no longer reach this
    /// store.
    /// </summary>
    private void RemoveAllListeners()
    {
        PluginManager.Instance.OnAdsRewardHandler -= OnAdsRewardHandler;
        PluginManager.Instance.OnAdsRemoveHandler -= OnAdsRemovedHandler;
        PluginManager.Instance.OnAdsShowHandler -= OnAdsShowHandler;
    }

    private void OnUnlockItem()
    {
        // Cleared after one call because the field is static, so a later store opening cannot fire
        // it again.
        if (_rewardCallBack != null) _rewardCallBack();
        _rewardCallBack = null;

        Close();
    }

    /// <summary>
    /// iapId must not be null, since Equals is called on it; an id matching none of the four
    /// products is ignored. Buying the full version also sets IsAdRemovedByIAP.
    /// </summary>
    private void OnPurchaseSuccess(string iapId)
    {
        Debug.Log("============OnPurchaseSuccess===" + iapId);
        if (iapId.Equals(AppConfigs.Iapid_Full))
        {
            UnlockManager.instance.isFullUnlocked = true;
            PluginManager.Instance.IsAdRemovedByIAP = true;
            UnlockedFullVersion();
        }
        else if (iapId.Equals(AppConfigs.Iapid_Levels))
        {
            UnlockManager.instance.isLevelsUnlocked = true;
            UnlockAllLevel();
        }
        else if (iapId.Equals(AppConfigs.Iapid_Decoration))
        {
            UnlockManager.instance.isDecorationUnlocked = true;
            UnlockDecoration();
        }
        else if (iapId.Equals(AppConfigs.Iapid_Ads))
        {
            UnlockManager.instance.isAdsUnlocked = true;
            NoAds();
        }
    }
    private void OnPurchaseFailed(string iapId)
    {
    }
    private void OnPurchaseCancelled(string iapId)
    {

    }
    private void OnRestoreFailed(string iapId)
    {

    }

    private void OnRestoreQuerySuccess(string[] iapIds)
    {
        // A null or empty list returns at once. The loop stops at the full-version id, which
        // covers the other products; for example, [levels, full, ads] unlocks levels, then the
        // full version, and never reaches ads.
        if (iapIds == null || iapIds.Length <= 0) return;
        for (int i = 0; i < iapIds.Length; ++i)
        {
            string id = iapIds[i];
            if (id.Equals(AppConfigs.Iapid_Full))
            {
                UnlockManager.instance.isFullUnlocked = true;
                PluginManager.Instance.IsAdRemovedByIAP = true;
                UnlockedFullVersion();
                break;
            }
            else if (id.Equals(AppConfigs.Iapid_Levels))
            {
                UnlockManager.instance.isLevelsUnlocked = true;
                UnlockAllLevel();
            }
            else if (id.Equals(AppConfigs.Iapid_Decoration))
            {
                UnlockManager.instance.isDecorationUnlocked = true;
                UnlockDecoration();
            }
            else if (id.Equals(AppConfigs.Iapid_Ads))
            {
                UnlockManager.instance.isAdsUnlocked = true;
                NoAds();
            }
        }
    }


    private void OnProductRequestBegin()
    {
        LoadingMask.Show();
    }
    private void OnProductRequestEnd()
    {
        // Hides the loading mask with an argument of 2.0; it pairs with the Show in
        // OnProductRequestBegin.
        LoadingMask.Remove(2.0f);
    }
    private void OnProductsNotReady()
    {
    }
    /// <summary>
    /// 全功能按钮买回来之后
    /// </summary>
    private void UnlockedFullVersion()
    {
        // Both callers set isFullUnlocked just before calling, so the check passes on every path
        // here; the second clause also accepts all three single products owned.
        if (UnlockManager.instance.isFullUnlocked || (UnlockManager.instance.isDecorationUnlocked == true &&
            UnlockManager.instance.isLevelsUnlocked == true &&
            UnlockManager.instance.isAdsUnlocked == true))
        {
            //自定义事件
            Messenger.DispatchEvent("event_unlock_full");

            Close();
            enableFullMask();
        }
    }
    private void UnlockAllLevel()
    {
        if (UnlockManager.instance.isFullUnlocked || UnlockManager.instance.isLevelsUnlocked == true)
        {
            Messenger.DispatchEvent("event_unlock_levels");

            enableLevelMask();

            checkAllSmallItemWithMask();

            Close();
        }
    }
    private void UnlockDecoration()
    {
        if (UnlockManager.instance.isFullUnlocked || UnlockManager.instance.isDecorationUnlocked == true)
        {
            Messenger.DispatchEvent("event_unlock_decoration");

            enableDecorationMask();

            checkAllSmallItemWithMask();

            Close();
        }
    }
    private void NoAds()
    {
        if (UnlockManager.instance.isFullUnlocked || UnlockManager.instance.isAdsUnlocked == true)
        {
            // The ads-only paths in OnPurchaseSuccess and OnRestoreQuerySuccess do not set
            // IsAdRemovedByIAP themselves, so they get it here.
            PluginManager.Instance.IsAdRemovedByIAP = true;

            Messenger.DispatchEvent("event_unlock_ads");

            checkAllSmallItemWithMask();

            enableAdsMask();

            Close();
        }
    }

    /// <summary>
    /// 小商店信息更新之后，只要小商店全部被购买，即标记全功能已解锁
    /// </summary>
    private void checkAllSmallItemWithMask()
    {
        // For example, with levels and decoration owned, buying ad removal makes all three true
        // and sets isFullUnlocked. It sets only the flag; it neither dispatches event_unlock_full
        // nor calls UnlockedFullVersion.
        if (UnlockManager.instance.isLevelsUnlocked == true &&
            UnlockManager.instance.isDecorationUnlocked == true &&
            UnlockManager.instance.isAdsUnlocked == true)
        {
            UnlockManager.instance.isFullUnlocked = true;
        }
    }
    private void enableFullMask()
    {
    }
    private void enableLevelMask()
    {
    }
    private void enableDecorationMask()
    {
    }
    private void enableAdsMask()
    {
    }
}
