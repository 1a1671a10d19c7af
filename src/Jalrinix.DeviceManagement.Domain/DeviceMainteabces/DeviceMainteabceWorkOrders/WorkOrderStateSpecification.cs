/*
 * Filters work orders by a list of states, with one exception. If the list contains only WaitAudit
 * or only Completed, the id list is non-null, and the type is Group or Machining, it filters by
 * the given work order ids instead of by state. A null or empty state list matches every order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Volo.Abp.Specifications;

namespace Jalrinix.DeviceManagement.DeviceMainteabces.DeviceMainteabceWorkOrders
{
    /// <summary>
    /// 工单状态
    /// </summary>
    public class WorkOrderStateSpecification : Specification<DeviceMainteabceWorkOrder>
    {
        public WorkOrderStateSpecification(List<WorkOrderState> states, List<Guid> workOrderIds, DeviceMainteabceType? deviceMainteabceType)
        {
            States = states;
            WorkOrderIds = workOrderIds;
            DeviceMainteabceType = deviceMainteabceType;
        }

        public List<WorkOrderState> States { get; set; }

        public List<Guid> WorkOrderIds { get; set; }

        public DeviceMainteabceType? DeviceMainteabceType { get; set; }

        public override Expression<Func<DeviceMainteabceWorkOrder, bool>> ToExpression()
        {
            Expression<Func<DeviceMainteabceWorkOrder, bool>> expression = o => true;
            if (States.IsNullOrEmpty())
            {
                return expression;
            }
            // This condition is true whenever the id-only case does not apply: the states are
            // mixed, there is no id list, or the type is neither Group nor Machining (null
            // included). For example, [WaitAudit, Completed] with ids and Group still filters by
            // state.
            if (!States.All(x => x == WorkOrderState.WaitAudit) && !States.All(x => x == WorkOrderState.Completed) || WorkOrderIds == null
                || DeviceMainteabceType != Jalrinix.DeviceManagement.DeviceMainteabces.DeviceMainteabceType.Group && DeviceMainteabceType != Jalrinix.DeviceManagement.DeviceMainteabces.DeviceMainteabceType.Machining)
            {
                Expression<Func<DeviceMainteabceWorkOrder, bool>> stateExpression = o => States.Contains(o.State);
                expression = expression.And(stateExpression);
            }
            // The state list is uniform here. With ids and type Group, the result is filtered by
            // id only, because the state condition above was skipped. For example, [Completed]
            // with ids [a, b] and Group returns orders a and b whatever their State.
            if (States.All(x => x == WorkOrderState.WaitAudit) || States.All(x => x == WorkOrderState.Completed))
            {
                if (WorkOrderIds != null && DeviceMainteabceType == Jalrinix.DeviceManagement.DeviceMainteabces.DeviceMainteabceType.Group)
                {
                    Expression<Func<DeviceMainteabceWorkOrder, bool>> idExpression = o => WorkOrderIds.Contains(o.Id);
                    expression = expression.And(idExpression);
                }
            }
            if (States.All(x => x == WorkOrderState.WaitAudit) || States.All(x => x == WorkOrderState.Completed))
            {
                // Adds the same id filter for Machining. Only one of these two blocks can add it,
                // because the type has a single value.
                if (WorkOrderIds != null && DeviceMainteabceType == Jalrinix.DeviceManagement.DeviceMainteabces.DeviceMainteabceType.Machining)
                {
                    Expression<Func<DeviceMainteabceWorkOrder, bool>> idExpression = o => WorkOrderIds.Contains(o.Id);
                    expression = expression.And(idExpression);
                }
            }
            return expression;
        }
    }
}
