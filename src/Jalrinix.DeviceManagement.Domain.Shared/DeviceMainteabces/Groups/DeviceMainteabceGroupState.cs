namespace Jalrinix.DeviceManagement.DeviceMainteabces.Groups;

/// <summary>
/// 保养分组状态
/// </summary>
public enum DeviceMainteabceGroupState
{
    /// <summary>
    /// 已审核
    /// </summary>
    Audited = 0
}
