/*
 * Matches work orders whose State is WaitAudit. It takes no parameters, so every instance builds
 * the same filter.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Volo.Abp.Specifications;

namespace Jalrinix.DeviceManagement.DeviceMainteabces.DeviceMainteabceWorkOrders
{
    /// <summary>
    /// 工单待审核
    /// </summary>
    public class WorkOrderIsAuditingSpecification : Specification<DeviceMainteabceWorkOrder>
    {
        public override Expression<Func<DeviceMainteabceWorkOrder, bool>> ToExpression()
        {
            return order => new[] { WorkOrderState.WaitAudit }.Contains(order.State);
        }
    }
}
