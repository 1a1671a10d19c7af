/*
 * Matches work orders past their planned EndTime at the given Now that are neither waiting for
 * audit nor completed.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Volo.Abp.Specifications;

namespace Jalrinix.DeviceManagement.DeviceMainteabces.DeviceMainteabceWorkOrders
{
    /// <summary>
    /// 延期未完成
    /// </summary>
    public class WorkOrderIsDeferredUnfinishedSpecification : Specification<DeviceMainteabceWorkOrder>
    {
        public WorkOrderIsDeferredUnfinishedSpecification(DateTime now)
        {
            Now = now;
        }

        public DateTime Now { get; set; }

        public override Expression<Func<DeviceMainteabceWorkOrder, bool>> ToExpression()
        {
            // Unlike the deferred-pending filter, this one includes Processing orders, so an order
            // still being worked on after its EndTime matches.
            return order => !new[] { WorkOrderState.WaitAudit, WorkOrderState.Completed }
                            .Contains(order.State) && this.Now > order.EndTime;
        }
    }
}
