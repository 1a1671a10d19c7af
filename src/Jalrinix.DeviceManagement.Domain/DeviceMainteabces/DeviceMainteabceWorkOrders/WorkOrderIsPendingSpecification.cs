/*
 * Matches work orders that have not started execution, meaning those in the Pending, Distribution
 * or Receive states. Processing, WaitAudit and Completed orders are excluded.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Volo.Abp.Specifications;

namespace Jalrinix.DeviceManagement.DeviceMainteabces.DeviceMainteabceWorkOrders
{
    /// <summary>
    /// 工单未执行
    /// </summary>
    public class WorkOrderIsPendingSpecification : Specification<DeviceMainteabceWorkOrder>
    {
        public override Expression<Func<DeviceMainteabceWorkOrder, bool>> ToExpression()
        {
            return order => new[] 
                { WorkOrderState.Pending, WorkOrderState.Distribution, WorkOrderState.Receive }.Contains(order.State);
        }
    }
}
