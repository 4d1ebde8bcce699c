/// <summary>
/// 分析服务类型(各种捆绑功能一起使用, 除AT_UNKNOWN为其他各种类型组合)
/// </summary>
public enum AnalyticsType
{
    /// <summary>
    /// Services are powers of two so several can be combined; zero is unknown.
    /// </summary>
    AT_UNKNOWN = 0,

    AT_FLURRY = 1,

    AT_NATIVE = 2,

    AT_GOOGLE = 4,

    AT_QUANTCAST = 8
}
