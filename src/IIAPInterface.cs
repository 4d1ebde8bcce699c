/// <summary>
/// Callbacks a purchase implementation receives, each carrying one message string. They cover a
/// purchase succeeding, failing or being cancelled, and the restore outcomes. A restore query
/// success means records were found, valid or lapsed, and is separate from full restore success,
/// cancellation, failure and the no-restore case. Further callbacks report the start and end of a
/// product request, whose timing is left open, products not being ready, product information and
/// subscription status. StoreManager gets the matching results through PluginManager events
/// instead, typed as a purchase id string and an array of restored ids.
/// </summary>
public interface IIAPInterface
{
    /// <summary>
    /// 购买成功
    /// </summary>
    /// <param name="message"></param>
    void OnPurchaseSuccess(string message);

    /// <summary>
    /// 购买失败
    /// </summary>
    /// <param name="message"></param>
    void OnPurchaseFailed(string message);

    /// <summary>
    /// 购买取消
    /// </summary>
    /// <param name="message"></param>
    void OnPurchaseCancelled(string message);

    /// <summary>
    /// 恢复购买失败
    /// </summary>
    /// <param name="message"></param>
    void OnRestoreFailed(string message);

    /// <summary>
    /// 恢复购买成功(查询到失效的或有效的购买记录)
    /// </summary>
    /// <param name="message"></param>
    void OnRestoreQuerySuccess(string message);

    /// <summary>
    /// 恢复购买成功
    /// </summary>
    /// <param name="message"></param>
    void OnRestoreSuccess(string message);

    /// <summary>
    /// 恢复购买被取消
    /// </summary>
    /// <param name="message"></param>
    void OnRestoreCancelled(string message);

    /// <summary>
    /// 恢复购买失败
    /// </summary>
    /// <param name="message"></param>
    void OnNoRestore(string message);

    /// <summary>
    /// 商品请求开始 ，不确定时候调用
    /// </summary>
    /// <param name="message"></param>
    void OnProductRequestBegin(string message);

    /// <summary>
    /// 商品请求结束，不确定时候调用
    /// </summary>
    /// <param name="message"></param>
    void OnProductRequestEnd(string message);

    /// <summary>
    /// 产品获取失败
    /// </summary>
    /// <param name="message"></param>
    void OnProductsNotReady(string message);

    /// <summary>
    /// 商店信息
    /// </summary>
    /// <param name="message"></param>
    void OnProductsInfos(string message);


    /// <summary>
    /// 订阅类商品状态
    /// </summary>
    /// <param name="message"></param>
    void OnSubscriptionStatus(string message);
}
