namespace Jalrinix.DeviceManagement.DeviceMainteabces.DeviceMainteabcePlans;

/// <summary>
/// 保养计划设备状态（1 未完成, 2 已完成）
/// </summary>
public enum DeviceMainteabcePlanDeviceState
{
    /// <summary>
    /// 未完成
    /// </summary>
    Waiting = 1,
    /// <summary>
    /// 已完成
    /// </summary>
    Completed = 2
}
