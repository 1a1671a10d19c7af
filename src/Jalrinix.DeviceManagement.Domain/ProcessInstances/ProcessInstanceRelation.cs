/*
 * Links a process instance to a process definition and records which AuditEntityType it concerns,
 * scoped by tenant. Every value is set by the public constructor through private setters, so a
 * relation is replaced rather than edited; the parameterless constructor leaves all values at
 * their defaults.
 */
using Jalrinix.DeviceManagement.Audits;
using System;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;

namespace Jalrinix.DeviceManagement.ProcessInstances
{
    /// <summary>
    /// 实例与流程的关系，流程图里面关联表单
    /// </summary>
    public class ProcessInstanceRelation : Entity<Guid>,IMultiTenant
    {
        private ProcessInstanceRelation()
        {
        }

        public ProcessInstanceRelation(Guid id,Guid instanceId,Guid processId, AuditEntityType auditEntityType, Guid? tenantId = null)
            : base(id)
        {
            InstaceId = instanceId;
            ProcessId = processId;
            AuditEntityType = auditEntityType;
            TenantId = tenantId;
        }
        public virtual Guid InstaceId { get; private set; }

        public virtual Guid ProcessId { get; private set; }

        public virtual AuditEntityType AuditEntityType { get; private set; }
        public virtual Guid? TenantId { get; private set; }
    }
}
