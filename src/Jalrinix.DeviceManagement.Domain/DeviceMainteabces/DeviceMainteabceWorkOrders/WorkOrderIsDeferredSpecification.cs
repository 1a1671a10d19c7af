/*
 * Filters work orders by whether they are late. It uses the actual end time when there is one and
 * the caller's Now otherwise. A null IsDeferred applies no filter.
 */
using System;
using System.Linq.Expressions;
using Volo.Abp.Specifications;

namespace Jalrinix.DeviceManagement.DeviceMainteabces.DeviceMainteabceWorkOrders
{
    /// <summary>
    /// 延期
    /// </summary>
    public class WorkOrderIsDeferredSpecification : Specification<DeviceMainteabceWorkOrder>
    {
        public WorkOrderIsDeferredSpecification(DateTime now, bool? isDeferred = null)
        {
            Now = now;
            IsDeferred = isDeferred;
        }

        public DateTime Now { get; set; }

        public bool? IsDeferred { get; set; }

        public override Expression<Func<DeviceMainteabceWorkOrder, bool>> ToExpression()
        {
            if (!IsDeferred.HasValue)
            {
                return o => true;
            }
            if (IsDeferred.Value)
            {
                // When IsDeferred is true, an order matches if it finished after EndTime, or if it
                // has not finished and Now is already past EndTime.
                return order =>
                    order.RealEndTime.HasValue && order.RealEndTime.Value > order.EndTime ||
                    (!order.RealEndTime.HasValue && Now > order.EndTime);
            }
            // When IsDeferred is false, the filter is the exact complement, using <= in place of
            // >, so every order falls on exactly one side. For example, an unfinished order whose
            // EndTime equals Now counts as not deferred.
            return order =>
                    order.RealEndTime.HasValue && order.RealEndTime.Value <= order.EndTime ||
                    (!order.RealEndTime.HasValue && Now <= order.EndTime);
        }
    }
}
