/// <summary>
/// 跑马灯效果
/// </summary>
public enum MoreGameAnimationType
{
    /// <summary>
    /// How the more-games view pops up: plain, bouncing (iOS) or masked expand.
    /// </summary>
    MGAT_NORMAL = 0,   // 正常弹出
    MGAT_BOUNCE = 1,   // 弹跳式弹出iOS
    MGAT_EXPAND = 2    // 遮罩弹出
}
