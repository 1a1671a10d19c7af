/*
 * Builds a filter over maintenance configurations from an optional audit state and an optional id
 * list. A specific state filters on AuditState. AuditState.All with a non-null list filters on Id
 * instead. A null state, or All with a null list, matches every row.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Volo.Abp.Auditing;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Specifications;
using Jalrinix.DeviceManagement.Audits;
using Jalrinix.DeviceManagement.DeviceMainteabces;
using System.Collections.Generic;

namespace Jalrinix.DeviceManagement.DeviceMainteabces.DeviceMainteabces
{
    /// <summary>
    /// 根据保养配置表状态条件筛选
    /// 是否可用（1：保养未开始 2：审批中 3：已驳回 4：已生效 5：保养执行中 6：保养已完成）
    /// </summary>
    public class DeviceMainteabceStateSpecification : Specification<DeviceMainteabce>
    {
        public DeviceMainteabceStateSpecification(AuditState? state, List<Guid> auditIds)
        {
            State = state;
            AuditIds = auditIds;
        }

        public AuditState? State { get; set; }

        public List<Guid> AuditIds { get; set; }

        public override Expression<Func<DeviceMainteabce, bool>> ToExpression()
        {
            // Starts from an always-true expression so each optional condition can be joined to it
            // with And.
            Expression<Func<DeviceMainteabce, bool>> expression = o => true;
            if (State.HasValue && State != AuditState.All)
            {
                Expression<Func<DeviceMainteabce, bool>> stateExpression = o => o.AuditState == this.State;
                expression = expression.And(stateExpression);
            }
            // Example: State All with AuditIds [a, b] keeps only rows a and b, while an empty list
            // keeps no rows.
            if (State.HasValue && State == AuditState.All && AuditIds != null)
            {
                Expression<Func<DeviceMainteabce, bool>> idExpression = o => AuditIds.Contains(o.Id);
                expression = expression.And(idExpression);
            }
            return expression;
        }
    }
}
