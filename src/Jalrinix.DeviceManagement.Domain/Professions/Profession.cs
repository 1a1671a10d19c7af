/*
 * Stores a named profession per tenant. The tenant is fixed at construction, while the name can be
 * changed through the chainable SetName or directly through its public setter.
 */
using System;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;

namespace Jalrinix.DeviceManagement.Professions
{
    public class Profession: Entity<Guid>, IMultiTenant
    {
        /// <summary>
        /// 租户ID
        /// </summary>
        public virtual Guid? TenantId { get; private set; }
        private Profession()
        {
        }
        public Profession(Guid id, string name , Guid? tenantId = null):base(id)
        {
            Name = name;
            TenantId = tenantId;
        }
        public virtual Profession SetName(string value)
        {
            Name = value;
            return this;
        }
        public string Name { get; set; }
    }
}
