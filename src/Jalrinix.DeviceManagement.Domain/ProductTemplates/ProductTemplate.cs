/*
 * Holds a reusable product definition for a tenant: name, number, version, position number, type,
 * optional manufacturer and category, and the id of the root node of its product-tree template.
 * The public constructor fills every field. Update rewrites the descriptive fields, and the
 * chainable setters change single fields; each returns the same instance. InstanceCount has no
 * column of its own and is kept in the entity's extra properties, so it is saved together with
 * them.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Jalrinix.DeviceManagement.Products;
using Volo.Abp.Data;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace Jalrinix.DeviceManagement.ProductTemplates;

public class ProductTemplate : FullAuditedAggregateRoot<Guid>, IMultiTenant
{
    #region 类型

    public static string FullTypeName => typeof(ProductTemplate).FullName;

    #endregion

    #region 构造函数

    /// <summary>
    /// Private parameterless constructor that lets the persistence layer materialize rows;
    /// application code goes through the public constructor.
    /// </summary>
    private ProductTemplate()
    {
    }

    public ProductTemplate(Guid id, string productName, string productNumber, string productVersion,
        string positionNumber, Guid productTreeTemplateId, ProductTypes productType = ProductTypes.None,
        Guid? manufacturerId = default, Guid? productCategoryId = default, Guid? tenantId = default) : base(id)
    {
        ProductName = productName;
        ProductNumber = productNumber;
        ProductVersion = productVersion;
        PositionNumber = positionNumber;
        ProductType = productType;
        ManufacturerId = manufacturerId;
        ProductCategoryId = productCategoryId;
        ProductTreeTemplateId = productTreeTemplateId;
        TenantId = tenantId;
    }

    #endregion

    #region 属性

    /// <summary>
    /// 产品名称
    /// </summary>
    public virtual string ProductName { get; private set; }

    public virtual ProductTemplate SetProductName(string value)
    {
        ProductName = value;
        return this;
    }

    public virtual Guid? ManufacturerId { get; private set; }
    public virtual ProductTypes ProductType { get; private set; }

    /// <summary>
    /// 产品编号
    /// </summary>
    public virtual string ProductNumber { get; private set; }

    /// <summary>
    /// 产品版本
    /// </summary>
    public virtual string ProductVersion { get; private set; }

    /// <summary>
    /// 设备位号
    /// </summary>
    public virtual string PositionNumber { get; private set; }

    /// <summary>
    /// 产品树模板ID
    /// </summary>
    public virtual Guid ProductTreeTemplateId { get; private set; }

    public virtual ProductTemplate SetProductTreeTemplateId(Guid productTreeTemplateId)
    {
        ProductTreeTemplateId = productTreeTemplateId;
        return this;
    }

    /// <summary>
    /// 产品类别ID
    /// </summary>
    public virtual Guid? ProductCategoryId { get; private set; }

    public virtual Guid? TenantId { get; private set; }

    #endregion

    #region

    /// <summary>
    /// Leaves ManufacturerId, ProductTreeTemplateId and TenantId untouched. Every other argument
    /// overwrites its field, so passing null for productCategoryId, or omitting it, clears the
    /// category.
    /// </summary>
    public virtual ProductTemplate Update(string productName, string productNumber, string productVersion, string positionNumber,
        ProductTypes productType, Guid? productCategoryId = default)
    {
        ProductName = productName;
        ProductNumber = productNumber;
        ProductVersion = productVersion;
        PositionNumber = positionNumber;
        ProductCategoryId = productCategoryId;
        ProductType = productType;
        return this;
    }

    #endregion


    [NotMapped]
    public virtual int InstanceCount
    {
        get
        {
            // A missing property becomes "0" and so 0, and a stored 3 reads back as "3" and then
            // 3. Text that does not parse leaves count at 0 because TryParse fails.
            int.TryParse(this.GetProperty("InstanceCount")?.ToString() ?? "0", out int count);
            return count;
        }
        set => this.SetProperty("InstanceCount", value);
    }
}
