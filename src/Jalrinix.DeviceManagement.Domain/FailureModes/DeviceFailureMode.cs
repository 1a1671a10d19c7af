/*
 * Links one device to one failure mode within a tenant as an audited aggregate root. It stores
 * only the two ids, fixed at construction, plus a FailureMode navigation property that can be set
 * separately.
 */
using System;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace Jalrinix.DeviceManagement.FailureModes
{
    /// <summary>
    /// 相关后果的故障模式
    /// </summary>
    public class DeviceFailureMode : AuditedAggregateRoot<Guid>, IMultiTenant
    {
        private DeviceFailureMode()
        {
        }

        /// <summary>
        /// Both ids are stored as given without checks; leaving tenantId null creates the record
        /// without a tenant.
        /// </summary>
        public DeviceFailureMode(Guid id, Guid deviceId, Guid failureModeId, Guid? tenantId = null) : base(id)
        {
            DeviceId = deviceId;
            FailureModeId = failureModeId;
            TenantId = tenantId;
        }

        /// <summary>
        /// 故障模式ID
        /// </summary>
        public virtual Guid FailureModeId { get; private set; }

        public virtual FailureMode FailureMode { get; set; }

        /// <summary>
        /// 设备ID
        /// </summary>
        public virtual Guid DeviceId { get; private set; }
        public Guid? TenantId { get; private set; }
    }
}
