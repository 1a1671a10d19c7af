/*
 * Builds the filter expression that selects DeviceMainteabcePlan records by state. A null state
 * matches every plan. The Audited state is matched by membership in a supplied id list instead of
 * by the plan's own State column, and any other state compares that column directly.
 */
using Jalrinix.DeviceManagement.DeviceMainteabces.DeviceMainteabcePlans;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Volo.Abp.Specifications;

namespace Jalrinix.DeviceManagement.DeviceMainteabces.PlannedDeviceMainteabces.DeviceMainteabcePlans
{
    public class DeviceMainteabcePlanStateSpecification : Specification<DeviceMainteabcePlan>
    {
        public DeviceMainteabcePlanStateSpecification(DeviceMainteabcePlanState? state, List<Guid> auditIds = null)
        {
            State = state;
            AuditIds = auditIds;
        }
        public DeviceMainteabcePlanState? State { get; set; }
        public List<Guid> AuditIds { get; set; }
        public override Expression<Func<DeviceMainteabcePlan, bool>> ToExpression()
        {

            if (State == null)
            {
                return e => true;
            }
            Expression<Func<DeviceMainteabcePlan, bool>> result = e => true;
            // If AuditIds is null, no condition is added here, so with State = Audited every plan
            // matches.
            if (State == DeviceMainteabcePlanState.Audited && AuditIds != null)
            {
                Expression<Func<DeviceMainteabcePlan, bool>> idExpression = o => AuditIds.Contains(o.Id);
                result = result.And(idExpression);
            }
            // Example: for a non-Audited state X the result is true AND o.State == X.
            if (State != DeviceMainteabcePlanState.Audited)
            {
                Expression<Func<DeviceMainteabcePlan, bool>> stateExpression = o => o.State == State;
                result = result.And(stateExpression);
            }
            return result;
        }
    }
}
