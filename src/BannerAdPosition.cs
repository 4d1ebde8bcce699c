/// <summary>
/// 横幅广告位置
/// </summary>
public enum BannerAdPosition
{
    /// <summary>
    /// Nine slots numbered 160 to 168 in order: top row, then centre, then bottom, each left to
    /// right.
    /// </summary>
    kLayoutTopLeft = 160,
    kLayoutTopCenter = 161,
    kLayoutTopRight = 162,
    kLayoutCenterLeft = 163,
    kLayoutCenter = 164,
    kLayoutCenterRight = 165,
    kLayoutBottomLeft = 166,
    kLayoutBottomCenter = 167,
    kLayoutBottomRight = 168,
}
