namespace Jalrinix.DeviceManagement.Audits;

/// <summary>
/// 审核结果
/// </summary>
public enum AuditResult
{
    /// <summary>
    /// 通过
    /// </summary>
    Approved = 0,
    /// <summary>
    /// 驳回
    /// </summary>
    Rejected = 1
}
