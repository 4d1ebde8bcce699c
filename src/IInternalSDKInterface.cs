/// <summary>
/// Callbacks from the internal platform service, each with a message string: network ready, user
/// data ready (used for things like downloading configuration files), user-data restore success or
/// failure, share success or failure, and a web page about to open or close.
/// </summary>
public interface IInternalSDKInterface
{
    /// <summary>
    /// 网络正常
    /// </summary>
    /// <param name="message"></param>
    void OnNetworkIsReady(string message);

    /// <summary>
    /// 用户数据获取成功（用于，下载配置文件之类的用）
    /// </summary>
    void OnUserDataIsReady(string message);

    /// <summary>
    /// 恢复用户数据成功
    /// </summary>
    void OnRestoreUserDataSuccessfully(string message);

    void OnRestoreUserDataFailed(string message);

    /// <summary>
    /// 分享 - 成功
    /// </summary>
    /// <param name="message"></param>
    void OnShareSuccessed(string message);

    /// <summary>
    /// 分享 - 失败
    /// </summary>
    /// <param name="message"></param>
    void OnShareFailed(string message);

    /// <summary>
    /// 打开WEB页
    /// </summary>
    void OnWillOpenWebview(string message);

    /// <summary>
    /// 关闭WEB页
    /// </summary>
    void OnWillCloseWebview(string message);
}
