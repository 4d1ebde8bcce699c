/// <summary>
/// Callbacks for sharing and for saving an image, each reporting success or failure with a message
/// string; the share pair matches IInternalSDKInterface's.
/// </summary>
public interface IShareInterface
{
    /// <summary>
    /// 分享成功
    /// </summary>
    /// <param name="message"></param>
    void OnShareSuccessed(string message);

    /// <summary>
    /// 分享失败
    /// </summary>
    /// <param name="message"></param>
    void OnShareFailed(string message);

    /// <summary>
    /// 保存图片成功
    /// </summary>
    /// <param name="message"></param>
    void OnSaveImageSuccessed(string message);

    /// <summary>
    /// 保存图片失败
    /// </summary>
    /// <param name="message"></param>
    void OnSaveImageFailed(string message);
}
