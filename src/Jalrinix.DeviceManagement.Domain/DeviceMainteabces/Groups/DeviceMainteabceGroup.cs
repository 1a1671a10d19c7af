/*
 * Defines a multi-tenant group of DeviceMainteabce items with a code, a name and an optional
 * organization unit, and gets full auditing from the ABP base class. A new group starts in the
 * Audited state. Later state changes and the workflow instance link go only through the two
 * setters, which return the same instance so calls can be chained.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace Jalrinix.DeviceManagement.DeviceMainteabces.Groups
{
    public class DeviceMainteabceGroup : FullAuditedAggregateRoot<Guid>, IMultiTenant
    {
        /// <summary>
        /// Private and empty, so code outside the class has to use the public constructor.
        /// </summary>
        private DeviceMainteabceGroup()
        {
        }
        public DeviceMainteabceGroup(Guid id, string code, string name, Guid? organizationUnitId = null, Guid? tenantId = null)
        {
            Id = id;
            Code = code;
            Name = name;
            OrganizationUnitId = organizationUnitId;
            TenantId = tenantId;
            // New groups begin as Audited, which the group state specification matches by an id
            // list rather than by this column.
            State = DeviceMainteabceGroupState.Audited;
        }
        public virtual Guid? TenantId { get; set; }
        public virtual string Name { get; set; }
        public virtual string Code { get; set; }
        public virtual Guid? OrganizationUnitId { get; set; }
        /// <summary>
        /// 工作流实例id
        /// </summary>
        public virtual Guid? WorkFlowInstanceId { get; private set; }
        /// <summary>
        /// 设置工作流实例id
        /// </summary>
        public virtual DeviceMainteabceGroup SetWorkFlowInstanceId(Guid? workFlowInstanceId)
        {
            WorkFlowInstanceId = workFlowInstanceId;
            return this;
        }
        /// <summary>
        /// Not mapped, so this list is not stored with the group and starts empty on every
        /// instance.
        /// </summary>
        [NotMapped]
        public virtual List<DeviceMainteabce> DeviceMainteabces { get; set; } = new List<DeviceMainteabce>();
        /// <summary>
        /// 状态
        /// </summary>
        public virtual DeviceMainteabceGroupState State
        {
            get;
            private set;
        }
        /// <summary>
        /// 设置审核状态
        /// </summary>
        public virtual DeviceMainteabceGroup SetAuditState(DeviceMainteabceGroupState state)
        {
            // Accepts any state with no transition check.
            State = state;
            return this;
        }
    }

}
