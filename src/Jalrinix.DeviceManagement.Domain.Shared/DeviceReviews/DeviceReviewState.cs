namespace Jalrinix.DeviceManagement.DeviceReviews;

/// <summary>
/// 巡检&amp;点检状态
/// </summary>
public enum DeviceReviewState
{
    /// <summary>
    /// 未开始
    /// </summary>
    NotBegin = 0,
    /// <summary>
    /// 已完成
    /// </summary>
    Completed = 1
}
