namespace Jalrinix.DeviceManagement.DeviceMainteabces.DeviceMainteabcePlans;

/// <summary>
/// 保养计划状态（1 流程未开始, 2 流程执行中, 3 流程取消, 4 流程驳回, 5 流程完成）
/// </summary>
public enum DeviceMainteabcePlanState
{
    /// <summary>
    /// 流程完成
    /// </summary>
    FlowCompleted = 5,
    /// <summary>
    /// 已审核（查询条件：按审核记录筛选）
    /// </summary>
    Audited = 6
}
