/*
 * Holds the rules for sorting maintenance work orders by state and lateness, each written twice:
 * specifications that return expression trees for filtering queries, and extension methods that
 * test a single order already loaded. Most specifications build a list of `WorkOrderState` values
 * and match an order whose `State` is, or is not, in that list. The state lists in `IsPending`,
 * `IsCompleted`, `IsProcessing`, `IsAuditing`, `IsDeferredCompleted` and `IsDeferredUnfinished`
 * are the same in both forms. Specifications that depend on time take the current moment as `Now`
 * through their constructor, so the caller chooses the clock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Volo.Abp.Specifications;

namespace Jalrinix.DeviceManagement.DeviceMainteabces
{
    public class WorkOrderIsPendingSpecification : Specification<DeviceMainteabceWorkOrder>
    {
        public override Expression<Func<DeviceMainteabceWorkOrder, bool>> ToExpression()
        {
            // The list is captured by the returned lambda, so the set of states becomes part of
            // the expression and is not evaluated here.
            var states = new List<WorkOrderState> { WorkOrderState.Submitted, WorkOrderState.Assigined, WorkOrderState.Accpeted };
            return order => states.Contains(order.State);
        }
    }
    public class WorkOrderIsProcessingSpecification : Specification<DeviceMainteabceWorkOrder>
    {
        public override Expression<Func<DeviceMainteabceWorkOrder, bool>> ToExpression()
        {
            var states = new List<WorkOrderState> { WorkOrderState.Processed };
            return order => states.Contains(order.State);
        }
    }
    public class WorkOrderIsAuditingSpecification : Specification<DeviceMainteabceWorkOrder>
    {
        public override Expression<Func<DeviceMainteabceWorkOrder, bool>> ToExpression()
        {
            var states = new List<WorkOrderState> { WorkOrderState.Anticipated };
            return order => states.Contains(order.State);
        }
    }
    public class WorkOrderIsAuditedSpecification : Specification<DeviceMainteabceWorkOrder>
    {
        public Guid? Auditor { get; set; }
        public WorkOrderIsAuditedSpecification(Guid? auditor = null)
        {
            Auditor = auditor;
        }
        public override Expression<Func<DeviceMainteabceWorkOrder, bool>> ToExpression()
        {
            // The lambda reads the `Auditor` property itself, not a copy. When `Auditor` is null,
            // no order matches, even one with audit records.
            return order => Auditor.HasValue && order.AuditRecords.Any(x => x.CreatorId == Auditor);
        }
    }

    public class WorkOrderIsDeferredSpecification : Specification<DeviceMainteabceWorkOrder>
    {
        public DateTime Now { get; set; }
        public bool? IsDeferred { get; set; }

        public WorkOrderIsDeferredSpecification(DateTime now, bool? isDeferred = null)
        {
            Now = now;
            IsDeferred = isDeferred;
        }
        /// <summary>
        /// Compares the real end time with the planned `EndTime`. An order not yet finished is late
        /// only once `Now` is past `EndTime`. For example, with `EndTime` 10:00, no `RealEndTime`
        /// and `Now` 10:30, the order counts as deferred.
        /// </summary>
        public override Expression<Func<DeviceMainteabceWorkOrder, bool>> ToExpression()
        {
            // A null `IsDeferred` means no filter, so every order matches.
            if (!IsDeferred.HasValue)
            {
                return o => true;
            }
            if (IsDeferred.Value)
            {
                return order =>
                    (order.RealEndTime.HasValue && order.RealEndTime.Value > order.EndTime) ||
                    (!order.RealEndTime.HasValue && Now > order.EndTime);
            }
            // This is the exact opposite of the branch above. Finishing exactly at `EndTime`, or
            // `Now` equal to `EndTime`, counts as not deferred.
            return order =>
                (order.RealEndTime.HasValue && order.RealEndTime.Value <= order.EndTime) ||
                (!order.RealEndTime.HasValue && Now <= order.EndTime);
        }
    }

    public class WorkOrderIsDeferredCompletedSpecification : Specification<DeviceMainteabceWorkOrder>
    {
        public override Expression<Func<DeviceMainteabceWorkOrder, bool>> ToExpression()
        {
            var states = new List<WorkOrderState> { WorkOrderState.Approve };
            // A late order counts only after it reaches `Approve` with a recorded `RealEndTime`.
            // An approved order without `RealEndTime` does not match.
            return order => states.Contains(order.State) && order.RealEndTime.HasValue && order.RealEndTime.Value > order.EndTime;
        }
    }

    public class WorkOrderIsDeferredUnfinishedSpecification : Specification<DeviceMainteabceWorkOrder>
    {
        public DateTime Now { get; set; }

        public WorkOrderIsDeferredUnfinishedSpecification(DateTime now)
        {
            Now = now;
        }

        public override Expression<Func<DeviceMainteabceWorkOrder, bool>> ToExpression()
        {
            var states = new List<WorkOrderState> { WorkOrderState.Anticipated, WorkOrderState.Approve };
            // Only the state and `Now` are checked, never `RealEndTime`. An order past `EndTime`
            // in any state other than `Anticipated` or `Approve` matches.
            return order => !states.Contains(order.State) && Now > order.EndTime;
        }
    }

    public class WorkOrderIsDeferredPendingSpecification : Specification<DeviceMainteabceWorkOrder>
    {
        public DateTime Now { get; set; }

        public WorkOrderIsDeferredPendingSpecification(DateTime now)
        {
            Now = now;
        }

        public override Expression<Func<DeviceMainteabceWorkOrder, bool>> ToExpression()
        {
            // This is the same as the unfinished rule, except that `Processed` orders are also
            // left out.
            var states = new List<WorkOrderState> { WorkOrderState.Processed, WorkOrderState.Anticipated, WorkOrderState.Approve };
            return order => !states.Contains(order.State) && Now > order.EndTime;
        }
    }
    public class WorkOrderIsCompletedSpecification : Specification<DeviceMainteabceWorkOrder>
    {
        public override Expression<Func<DeviceMainteabceWorkOrder, bool>> ToExpression()
        {
            var states = new List<WorkOrderState> { WorkOrderState.Approve };
            return order => states.Contains(order.State);
        }
    }
    public static class DeviceMainteabceWorkOrderExtensions
    {
        public static bool IsPending(this DeviceMainteabceWorkOrder order)
        {
            var states = new List<WorkOrderState> { WorkOrderState.Submitted, WorkOrderState.Assigined, WorkOrderState.Accpeted };
            return states.Contains(order.State);
        }
        public static bool IsCompleted(this DeviceMainteabceWorkOrder order)
        {
            var states = new List<WorkOrderState> { WorkOrderState.Approve };
            return states.Contains(order.State);
        }
        public static bool IsProcessing(this DeviceMainteabceWorkOrder order)
        {
            var states = new List<WorkOrderState> { WorkOrderState.Processed };
            return states.Contains(order.State);
        }
        public static bool IsAuditing(this DeviceMainteabceWorkOrder order)
        {
            var states = new List<WorkOrderState> { WorkOrderState.Anticipated };
            return states.Contains(order.State);
        }
        /// <summary>
        /// Unlike the specification, this takes a non-null auditor and matches on any audit record
        /// created by that id.
        /// </summary>
        public static bool IsAudited(this DeviceMainteabceWorkOrder order, Guid auditor)
        {
            return order.AuditRecords.Any(x => x.CreatorId == auditor);
        }
        /// <summary>
        /// Returns false when the state is not `Approve` or `RealEndTime` is missing. Otherwise it
        /// returns true only when the order finished after `EndTime`.
        /// </summary>
        public static bool IsDeferredCompleted(this DeviceMainteabceWorkOrder order)
        {
            var states = new List<WorkOrderState> { WorkOrderState.Approve };
            if (states.Contains(order.State))
            {
                if (order.RealEndTime.HasValue)
                {
                    return order.RealEndTime.Value > order.EndTime;
                }
            }
            return false;
        }
        public static bool IsDeferredUnfinished(this DeviceMainteabceWorkOrder order, DateTime now)
        {
            var states = new List<WorkOrderState> { WorkOrderState.Anticipated, WorkOrderState.Approve };
            // `now` comes from the caller, so the same order can give different answers at
            // different times.
            return (!states.Contains(order.State)) && now > order.EndTime;
        }
    }
}
