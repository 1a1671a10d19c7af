namespace Jalrinix.DeviceManagement.Audits;

/// <summary>
/// 审核流程关联的实体类型
/// </summary>
public enum AuditEntityType
{
    /// <summary>
    /// 保养
    /// </summary>
    DeviceMainteabce = 0,
    /// <summary>
    /// 保养分组
    /// </summary>
    DeviceMainteabceGroup = 1,
    /// <summary>
    /// 保养计划
    /// </summary>
    DeviceMainteabcePlan = 2,
    /// <summary>
    /// 巡检&amp;点检
    /// </summary>
    DeviceReview = 3
}
