namespace Jalrinix.DeviceManagement.FaultReviewing;

/// <summary>
/// 措施输出类型（故障评估的执行是工单或任务）
/// </summary>
public enum MeasureOutPutType
{
    /// <summary>
    /// 工单
    /// </summary>
    WorkOrder = 0,
    /// <summary>
    /// 任务
    /// </summary>
    Task = 1
}
