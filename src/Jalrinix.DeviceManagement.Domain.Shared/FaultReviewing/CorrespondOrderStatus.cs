namespace Jalrinix.DeviceManagement.FaultReviewing;

/// <summary>
/// 故障评估执行对应工单的状态
/// </summary>
public enum CorrespondOrderStatus
{
    /// <summary>
    /// 待执行
    /// </summary>
    Pending = 0
}
