/*
 * Records one audit outcome for a work order, with an optional remark. The constructor sets only
 * the id, the order id, the result and the remark. CreationTime and CreatorId have private setters
 * and are not assigned by this code.
 */
using System;
using Jalrinix.DeviceManagement.Audits;
using JetBrains.Annotations;
using Volo.Abp;
using Volo.Abp.Auditing;
using Volo.Abp.Domain.Entities;

namespace Jalrinix.DeviceManagement.DeviceMainteabces;

/// <summary>
/// 报检工单审核记录
/// </summary>
[UsedImplicitly]
public class DeviceMainteabceWorkOrderAuditRecord : Entity<Guid>, IHasCreationTime, IMustHaveCreator
{
    /// <remarks>
    /// Initialize
    /// </remarks>
    public DeviceMainteabceWorkOrderAuditRecord()
    {
        /* This constructor is for deserialization / ORM purpose */
    }

    public DeviceMainteabceWorkOrderAuditRecord(Guid id, Guid workOrderId, AuditResult result,
        string remark = null)
        : base(id)
    {
        WorkOrderId = workOrderId;
        Remark = remark;
        Result = result;
    }

    public virtual Guid WorkOrderId { get; private set; }

    public virtual string Remark { get; set; }

    public virtual AuditResult Result { get; set; }

    public virtual DateTime CreationTime { get; private set; }

    public virtual Guid CreatorId { get; private set; }
}
