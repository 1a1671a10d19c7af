/*
 * Domain entity for an accessory attached to an owner that is identified only by a string
 * EntityId. It holds a name, a code and an optional tenant, all fixed at construction because
 * every setter is private.
 */
using System;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;

namespace Jalrinix.DeviceManagement.DeviceAccessories
{
    /// <summary>
    /// 部件（附件），记录在某个实体（如清单项）上
    /// </summary>
    public class DeviceAccessory : Entity<Guid>, IMultiTenant
    {
        private DeviceAccessory()
        {
        }

        /// <summary>
        /// Arguments are stored without checks, so null or empty values are kept as given.
        /// </summary>
        public DeviceAccessory(Guid id, string entityId, string name, string code, Guid? tenantId = null) : base(id)
        {
            EntityId = entityId;
            Name = name;
            Code = code;
            TenantId = tenantId;
        }

        /// <summary>
        /// 所属实体标识
        /// </summary>
        public virtual string EntityId { get; private set; }

        /// <summary>
        /// 部件名称
        /// </summary>
        public virtual string Name { get; private set; }

        /// <summary>
        /// 部件编码
        /// </summary>
        public virtual string Code { get; private set; }

        public virtual Guid? TenantId { get; private set; }
    }
}
