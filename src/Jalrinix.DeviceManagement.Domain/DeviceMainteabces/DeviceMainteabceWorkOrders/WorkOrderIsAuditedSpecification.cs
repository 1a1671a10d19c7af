/*
 * Matches work orders that have at least one audit record created by the given auditor.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Volo.Abp.Specifications;

namespace Jalrinix.DeviceManagement.DeviceMainteabces.DeviceMainteabceWorkOrders
{
    /// <summary>
    /// 已审核
    /// </summary>
    public class WorkOrderIsAuditedSpecification : Specification<DeviceMainteabceWorkOrder>
    {
        public WorkOrderIsAuditedSpecification(Guid? auditor = null)
        {
            Auditor = auditor;
        }

        public Guid? Auditor { get; set; }

        public override Expression<Func<DeviceMainteabceWorkOrder, bool>> ToExpression()
        {
            // When Auditor is null, every order fails the check, so the default constructor
            // returns no orders rather than all of them.
            return order => Auditor.HasValue && order.AuditRecords.Any(x => x.CreatorId == Auditor);
        }
    }
}
