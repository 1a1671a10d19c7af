namespace Jalrinix.DeviceManagement.FaultReviewing;

/// <summary>
/// CC / NC / CAPA 完成情况
/// </summary>
public enum CCCStatus
{
    /// <summary>
    /// 未完成
    /// </summary>
    Uncompleted = 0,
    /// <summary>
    /// 按期完成
    /// </summary>
    Completed = 1,
    /// <summary>
    /// 未按期完成
    /// </summary>
    Overdue = 2
}
