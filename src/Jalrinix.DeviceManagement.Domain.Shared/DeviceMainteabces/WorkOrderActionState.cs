namespace Jalrinix.DeviceManagement.DeviceMainteabces;

/// <summary>
/// 工单操作状态
/// </summary>
public enum WorkOrderActionState
{
    /// <summary>
    /// 无操作
    /// </summary>
    None = 0
}
