/*
 * Stores a product category for a tenant: name, optional parent category, icon, sort order,
 * description and level string. Every property has a public setter. The public constructor assigns
 * Id directly and defaults sort to 1, leaving icon, description, parent and tenant null when they
 * are omitted.
 */
using System;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace Jalrinix.DeviceManagement.Products;

public class ProductCategory : FullAuditedAggregateRoot<Guid>, IMultiTenant
{
    /// <summary>
    /// Private parameterless constructor for the persistence layer.
    /// </summary>
    private ProductCategory()
    {
    }

    public ProductCategory(Guid id, string name, string level, Guid? parentId = default, string icon = null,
        int sort = 1, string description = null, Guid? tenantId = default)
    {
        this.Id = id;
        Name = name;
        ParentId = parentId;
        Icon = icon;
        Sort = sort;
        Description = description;
        Level = level;
        TenantId = tenantId;
    }

    public virtual Guid? TenantId { get; set; }

    /// <summary>
    /// 品种名称
    /// </summary>
    public virtual string Name { get; set; }

    /// <summary>
    /// 父品种
    /// </summary>
    public virtual Guid? ParentId { get; set; }

    /// <summary>
    /// 节点图标
    /// </summary>
    public virtual string Icon { get; set; }

    /// <summary>
    /// 排序
    /// </summary>
    public virtual int Sort { get; set; }

    /// <summary>
    /// 品种描述
    /// </summary>
    public virtual string Description { get; set; }

    /// <summary>
    /// 层级
    /// </summary>
    public virtual string Level { get; set; }
}
