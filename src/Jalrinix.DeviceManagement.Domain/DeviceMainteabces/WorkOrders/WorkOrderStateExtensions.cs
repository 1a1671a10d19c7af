/*
 * Sorts a work order into reporting buckets by its State, and adds two overdue checks against
 * EndTime. The pending bucket covers Pending, Dispatched and Accepted, and the other buckets are
 * single states. IsAudited works differently: it asks whether the given user created any audit
 * record, whatever the state.
 */
using System;
using System.Linq;

namespace Jalrinix.DeviceManagement.DeviceMainteabces
{
    public static class WorkOrderStateExtensions
    {
        public static bool IsPending(this DeviceMainteabceWorkOrder order)
        {
            return new WorkOrderState[]
            {
                WorkOrderState.Pending,
                WorkOrderState.Dispatched,
                WorkOrderState.Accepted,
            }.Contains(order.State);
        }
        public static bool IsProcessing(this DeviceMainteabceWorkOrder order)
        {
            return new WorkOrderState[]
            {
                WorkOrderState.Processing,
            }.Contains(order.State);
        }
        public static bool IsAuditing(this DeviceMainteabceWorkOrder order)
        {
            return new WorkOrderState[]
            {
                WorkOrderState.Auditing,
            }.Contains(order.State);
        }
        /// <summary>
        /// True as soon as any audit record was created by this user, even if the order has since
        /// left the auditing state.
        /// </summary>
        public static bool IsAudited(this DeviceMainteabceWorkOrder order, Guid auditor)
        {
            return order.AuditRecords.Any(x => x.CreatorId == auditor);
        }
        public static bool IsCompleted(this DeviceMainteabceWorkOrder order)
        {
            return new WorkOrderState[]
            {
                WorkOrderState.Completed,
            }.Contains(order.State);
        }
        /// <summary>
        /// 完成状态下实际完工时间大于计划时间
        /// </summary>
        public static bool IsDeferredCompleted(this DeviceMainteabceWorkOrder order)
        {
            if (new WorkOrderState[] { WorkOrderState.Completed }.Contains(order.State))
            {
                if (order.RealEndTime.HasValue)
                {
                    // Counts as deferred only when the order is Completed and has a RealEndTime
                    // later than EndTime. Example: EndTime 10:00 and RealEndTime 10:05 is
                    // deferred; equal times are not.
                    return order.RealEndTime.Value > order.EndTime;
                }
            }
            return false;
        }
        /// <summary>
        /// 未执行完毕的工单: 未完成、未审核的, now大于工单规定的完成时间EndTime
        /// </summary>
        public static bool IsDeferredUnfinished(this DeviceMainteabceWorkOrder order, DateTime now)
        {
            // Every state except Auditing and Completed counts as overdue once now passes EndTime.
            // The caller passes now in, so it chooses the clock.
            return !new WorkOrderState[] { WorkOrderState.Auditing, WorkOrderState.Completed }.Contains(order.State) && now > order.EndTime;
        }
    }

}
