/// <summary>
/// Callbacks an ad implementation receives over an ad's life: loaded or failed, expanded to full
/// screen, clicked, about to collapse, collapsed, and rewarded. Each takes one message string; per
/// its comment, collapse is the point to request the next ad.
/// </summary>
public interface IAdsInterface
{
    /// <summary>
    /// 广告加载完成
    /// </summary>
    /// <param name="message"></param>
    void OnAdsLoaded(string message);

    /// <summary>
    /// 广告加载失败
    /// </summary>
    /// <param name="message"></param>
    void OnAdsFailed(string message);

    /// <summary>
    /// 广告即将收起
    /// (广告还是展示状态)
    /// </summary>
    /// <param name="message"></param>
    void OnAdsWillCollapse(string message);

    /// <summary>
    /// 广告已收起
    /// (广告隐藏，请添加代码重新请求广告以便广告能加载)
    /// </summary>
    /// <param name="message"></param>
    void OnAdsCollapsed(string message);

    /// <summary>
    /// 广告已经展开(用户看到全屏广告)
    /// </summary>
    /// <param name="message"></param>
    void OnAdsExpanded(string message);

    /// <summary>
    /// 广告被点击了
    /// </summary>
    /// <param name="message"></param>
    void OnAdsClicked(string message);


    /// <summary>
    /// 奖励提醒
    /// </summary>
    /// <param name="message"></param>
    void OnRewarded(string message);
}
