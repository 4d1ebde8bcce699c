/// <summary>
/// 广告类型
/// </summary>
public enum AdType
{
    AdTypeBannerAds = 2720,
    AdTypeInterstitialAds = 2722,
    AdTypeRewardedAds = 2724,
    AdTypeNativeAds = 2725,
    /// <summary>
    /// StoreManager's ad handlers act only on this value.
    /// </summary>
    AdTypeNone = -1,
}
