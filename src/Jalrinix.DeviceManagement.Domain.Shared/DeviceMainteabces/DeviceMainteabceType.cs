namespace Jalrinix.DeviceManagement.DeviceMainteabces;

/// <summary>
/// 保养（作业）类型
/// </summary>
public enum DeviceMainteabceType
{
    /// <summary>
    /// 标准
    /// </summary>
    Standard = 0,
    /// <summary>
    /// 计划维保（由巡检/点检生成）
    /// </summary>
    计划维保 = 1,
    /// <summary>
    /// 分组
    /// </summary>
    Group = 2,
    /// <summary>
    /// 加工
    /// </summary>
    Machining = 3
}
