/// <summary>
/// Callbacks for the more-games view: its images finished downloading, it appeared, and it
/// disappeared, each passing a message string.
/// </summary>
public interface IMoreGameInterface
{
    /// <summary>
    /// 更多游戏图片下载完成
    /// </summary>
    /// <param name="message"></param>
    void OnMoreGameDownloadImagesFinished(string message);

    /// <summary>
    /// 更多游戏出现
    /// </summary>
    /// <param name="message"></param>
    void OnMoreGameDidAppear(string message);

    /// <summary>
    ///  更多游戏消失
    /// </summary>
    /// <param name="message"></param>
    void OnMoreGameDidDisappear(string message);
}
