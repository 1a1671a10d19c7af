/*
 * Same rules as the plan state specification but applied to groups, with the two checks in the
 * other order. The resulting filter is the same: null matches all, Audited goes by id list, and
 * other states go by the State column.
 */
using Jalrinix.DeviceManagement.DeviceMainteabces.Groups;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Volo.Abp.Specifications;

namespace Jalrinix.DeviceManagement.DeviceMainteabces.PlannedDeviceMainteabces.Groups
{
    public class DeviceMainteabceGroupStateSpecification : Specification<DeviceMainteabceGroup>
    {
        public DeviceMainteabceGroupStateSpecification(DeviceMainteabceGroupState? state, List<Guid> auditIds)
        {
            State = state;
            AuditIds = auditIds;
        }
        public DeviceMainteabceGroupState? State { get; set; }
        public List<Guid> AuditIds { get; set; }
        public override Expression<Func<DeviceMainteabceGroup, bool>> ToExpression()
        {
            Expression<Func<DeviceMainteabceGroup, bool>> result = o => true;
            if (State == null)
            {
                return result;
            }
            if (State != DeviceMainteabceGroupState.Audited)
            {
                result = result.And(o => o.State == State);
            }
            // An empty AuditIds list makes Contains false for every row, so no group matches; a
            // null list adds no condition.
            if (State == DeviceMainteabceGroupState.Audited && AuditIds != null)
            {
                Expression<Func<DeviceMainteabceGroup, bool>> idExpression = o => AuditIds.Contains(o.Id);
                result = result.And(idExpression);
            }
            return result;
        }
    }
}
