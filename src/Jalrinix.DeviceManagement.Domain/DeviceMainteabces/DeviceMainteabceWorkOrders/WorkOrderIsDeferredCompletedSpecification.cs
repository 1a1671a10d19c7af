/*
 * Matches completed work orders whose actual end came after the planned EndTime.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Volo.Abp.Specifications;

namespace Jalrinix.DeviceManagement.DeviceMainteabces.DeviceMainteabceWorkOrders
{
    /// <summary>
    /// 延期完成
    /// </summary>
    public class WorkOrderIsDeferredCompletedSpecification : Specification<DeviceMainteabceWorkOrder>
    {
        public override Expression<Func<DeviceMainteabceWorkOrder, bool>> ToExpression()
        {
            // The comparison is strict. With EndTime 10:00, a RealEndTime of 10:01 matches but
            // 10:00 does not. A completed order with no RealEndTime never matches.
            return order => new[] { WorkOrderState.Completed }.Contains(order.State) &&
                            order.RealEndTime.HasValue && order.RealEndTime.Value > order.EndTime;
        }
    }
}
