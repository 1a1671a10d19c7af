/*
 * Matches work orders whose State is Completed, whenever they finished. The deferred-completed
 * filter narrows this to orders that finished late.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Volo.Abp.Specifications;

namespace Jalrinix.DeviceManagement.DeviceMainteabces.DeviceMainteabceWorkOrders
{
    /// <summary>
    /// 已完成
    /// </summary>
    public class WorkOrderIsCompletedSpecification : Specification<DeviceMainteabceWorkOrder>
    {
        public override Expression<Func<DeviceMainteabceWorkOrder, bool>> ToExpression()
        {
            return order => new[] { WorkOrderState.Completed }.Contains(order.State);
        }
    }
}
