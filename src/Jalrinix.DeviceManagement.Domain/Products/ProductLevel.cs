/*
 * Defines a named product level owned by a tenant, as a plain entity without auditing fields.
 * SetName renames it and returns it for chaining, and the tenant is fixed at construction.
 */
using System;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;

namespace Jalrinix.DeviceManagement.Products;

/// <summary>
/// 产品层级
/// </summary>
public class ProductLevel : Entity<Guid>, IMultiTenant
{
    private ProductLevel()
    {
    }

    public ProductLevel(Guid id, string name, Guid? tenantId = default) : base(id)
    {
        Name = name;
        TenantId = tenantId;
    }

    public virtual ProductLevel SetName(string value)
    {
        Name = value;
        return this;
    }

    public virtual string Name { get; set; }
    public virtual Guid? TenantId { get; private set; }
}
