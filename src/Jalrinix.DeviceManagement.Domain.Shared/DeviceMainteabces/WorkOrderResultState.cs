namespace Jalrinix.DeviceManagement.DeviceMainteabces;

/// <summary>
/// 工单作业项结果状态
/// </summary>
public enum WorkOrderResultState
{
    /// <summary>
    /// 正常
    /// </summary>
    Normal = 0
}
