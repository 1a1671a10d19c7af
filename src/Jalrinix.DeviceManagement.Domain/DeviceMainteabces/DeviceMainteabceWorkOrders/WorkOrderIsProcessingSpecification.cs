/*
 * Matches work orders whose State is Processing, a state that both the pending and the
 * deferred-pending filters leave out.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Volo.Abp.Specifications;

namespace Jalrinix.DeviceManagement.DeviceMainteabces.DeviceMainteabceWorkOrders
{
    /// <summary>
    /// 工单执行中的
    /// </summary>
    public class WorkOrderIsProcessingSpecification : Specification<DeviceMainteabceWorkOrder>
    {
        public override Expression<Func<DeviceMainteabceWorkOrder, bool>> ToExpression()
        {
            return order => new[] { WorkOrderState.Processing }.Contains(order.State);
        }
    }
}
