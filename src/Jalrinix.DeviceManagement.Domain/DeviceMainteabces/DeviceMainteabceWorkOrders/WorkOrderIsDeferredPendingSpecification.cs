/*
 * Matches work orders that are past their planned EndTime at the caller's Now and are in any state
 * except Processing, WaitAudit or Completed.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Volo.Abp.Specifications;

namespace Jalrinix.DeviceManagement.DeviceMainteabces.DeviceMainteabceWorkOrders
{
    /// <summary>
    /// 延期未执行
    /// </summary>
    public class WorkOrderIsDeferredPendingSpecification : Specification<DeviceMainteabceWorkOrder>
    {
        public WorkOrderIsDeferredPendingSpecification(DateTime now)
        {
            Now = now;
        }

        public DateTime Now { get; set; }

        public override Expression<Func<DeviceMainteabceWorkOrder, bool>> ToExpression()
        {
            // Now comes from the caller, not the system clock. The comparison is strict, so an
            // order whose EndTime equals Now does not match.
            return order => !new[] { WorkOrderState.Processing, WorkOrderState.WaitAudit, WorkOrderState.Completed }
                .Contains(order.State) && this.Now > order.EndTime;
        }
    }
}
