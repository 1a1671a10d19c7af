namespace Jalrinix.DeviceManagement.Audits;

/// <summary>
/// 审核状态（1：未开始 2：审批中 3：已驳回 4：已生效 6：已完成）
/// </summary>
public enum AuditState
{
    /// <summary>
    /// 草稿
    /// </summary>
    Draft = 0,
    /// <summary>
    /// 未发起
    /// </summary>
    Uninitiated = 1,
    /// <summary>
    /// 审批中
    /// </summary>
    Pending = 2,
    /// <summary>
    /// 已驳回
    /// </summary>
    Rejected = 3,
    /// <summary>
    /// 已生效（审核通过）
    /// </summary>
    Approved = 4,
    /// <summary>
    /// 已完成
    /// </summary>
    Over = 6,
    /// <summary>
    /// 全部（仅用于查询条件）
    /// </summary>
    All = 99
}
