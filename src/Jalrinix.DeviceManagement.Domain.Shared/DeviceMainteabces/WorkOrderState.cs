namespace Jalrinix.DeviceManagement.DeviceMainteabces;

/// <summary>
/// 工单状态；旧名称（WorkOrderSpecification / WorkOrderStateExtensions 中使用）是同一状态的别名
/// </summary>
public enum WorkOrderState
{
    /// <summary>
    /// 就绪（新建）
    /// </summary>
    Ready = 0,
    /// <summary>
    /// 待执行（已提交）
    /// </summary>
    Pending = 1,
    /// <summary>
    /// 已派发
    /// </summary>
    Distribution = 2,
    /// <summary>
    /// 已接收
    /// </summary>
    Receive = 3,
    /// <summary>
    /// 执行中
    /// </summary>
    Processing = 4,
    /// <summary>
    /// 待审核
    /// </summary>
    WaitAudit = 5,
    /// <summary>
    /// 已完成
    /// </summary>
    Completed = 6,

    /// <summary>
    /// 旧名称：同 <see cref="Pending"/>
    /// </summary>
    Submitted = Pending,
    /// <summary>
    /// 旧名称：同 <see cref="Distribution"/>
    /// </summary>
    Assigined = Distribution,
    /// <summary>
    /// 旧名称：同 <see cref="Distribution"/>
    /// </summary>
    Dispatched = Distribution,
    /// <summary>
    /// 旧名称：同 <see cref="Receive"/>
    /// </summary>
    Accpeted = Receive,
    /// <summary>
    /// 旧名称：同 <see cref="Receive"/>
    /// </summary>
    Accepted = Receive,
    /// <summary>
    /// 旧名称：同 <see cref="Processing"/>
    /// </summary>
    Processed = Processing,
    /// <summary>
    /// 旧名称：同 <see cref="WaitAudit"/>
    /// </summary>
    Anticipated = WaitAudit,
    /// <summary>
    /// 旧名称：同 <see cref="WaitAudit"/>
    /// </summary>
    Auditing = WaitAudit,
    /// <summary>
    /// 旧名称：同 <see cref="Completed"/>
    /// </summary>
    Approve = Completed
}
