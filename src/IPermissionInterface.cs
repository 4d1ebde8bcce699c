/// <summary>
/// Permission results keyed by request code; on Android both arrive as defaults without a dialog,
/// on iOS after the user answers.
/// </summary>
public interface IPermissionInterface
{
    /// <summary>
    /// 给予权限成功
    /// Android为默认的成功，不弹窗
    /// IOS为客户确认的成功
    /// </summary>
    /// <param name="requestCode"></param>
    void onPermissionGranted(string requestCode);


    /// <summary>
    /// 给予权限失败
    /// Android为默认的失败，不弹窗
    /// IOS为客户确认的失败
    /// </summary>
    /// <param name="requestCode"></param>
    void onPermissionDenied(string requestCode);
}
