/*
 * Represents a product built from a tree, with its name, number, version, position, manufacturer,
 * category, optional source template and a set of update states. The states are kept in the single
 * string UpdateCode as descriptions joined by ".". AddUpdateCode and RemoveUpdateCode edit that
 * string and GetUpdateCode turns it back into enum values, so all three rely on the same separator
 * and on each state's description.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalrinix.AbpExtensions.Core.Extensions;
using Jalrinix.DeviceManagement.ProductTemplates;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace Jalrinix.DeviceManagement.Products;

public class Product : FullAuditedAggregateRoot<Guid>, IMultiTenant
{
    public virtual Guid? TenantId { get; set; }
    public virtual string ProductNumber { get; set; }
    public virtual Guid? ProductTemplateId { get; private set; }

    /// <summary>
    /// ProductTemplateId is set only through this method. The created-event handler reads it to
    /// update the template's instance count.
    /// </summary>
    public virtual Product SetProductTemplateId(Guid productTemplateId)
    {
        this.ProductTemplateId = productTemplateId;
        return this;
    }

    public virtual string ProductVersion { get; set; }
    public virtual string ProductName { get; set; }

    public virtual Product SetProductName(string value)
    {
        this.ProductName = value;
        return this;
    }

    public virtual string PositionNumber { get; set; }
    public virtual Guid? ManufacturerId { get; set; }
    public virtual Guid? TreeId { get; private set; }
    public virtual Guid? ProductCategoryId { get; set; }
    public virtual ProductTemplate ProductTemplate { get; set; }
    public virtual string UpdateCode { get; private set; }

    /// <summary>
    /// Keeps each state at most once and moves the added one to the end. Example: for descriptions
    /// A and B, adding A to "A.B" first drops A, leaving [B], then appends A, giving "B.A". An
    /// empty UpdateCode just becomes "A".
    /// </summary>
    public virtual Product AddUpdateCode(ProductUpdateState productUpdateState)
    {
        if (UpdateCode.IsNullOrEmpty())
        {
            UpdateCode = productUpdateState.GetDescription();
        }
        else
        {
            var tempUpdateCodes = new List<string>();
            var updateCodes = UpdateCode.Split(".");
            foreach (var updateCode in updateCodes)
            {
                if (updateCode != productUpdateState.GetDescription())
                {
                    tempUpdateCodes.Add(updateCode);
                }
            }

            tempUpdateCodes.Add(productUpdateState.GetDescription());

            if (tempUpdateCodes.Any())
            {
                UpdateCode = string.Join(".", tempUpdateCodes);
            }
        }


        return this;
    }

    public virtual Product RemoveUpdateCode(ProductUpdateState productUpdateState)
    {
        //如果目前的状态码有值，就移除当前的状态码
        if (!UpdateCode.IsNullOrEmpty())
        {
            // Removing the last remaining state leaves an empty string, not null, because joining
            // an empty list gives "".
            var tempUpdateCodes = UpdateCode.Split(".").Where(t => t != productUpdateState.GetDescription()).ToList();
            UpdateCode = string.Join(".", tempUpdateCodes);
        }

        return this;
    }

    /// <summary>
    /// Returns states in their stored order. A segment that matches none of the three descriptions
    /// compared below is dropped, and an empty or null UpdateCode gives an empty array.
    /// </summary>
    public virtual ProductUpdateState[] GetUpdateCode()
    {
        var tempRiskStatus = new List<ProductUpdateState>();
        //如果状态码不为空就转换成枚举，塞进结果集合里
        if (!UpdateCode.IsNullOrEmpty())
        {
            var updateCodes = UpdateCode.Split(".");
            foreach (var roleCode in updateCodes)
            {
                if (roleCode == ProductUpdateState.新建.GetDescription())
                {
                    tempRiskStatus.Add(ProductUpdateState.新建);
                }

                if (roleCode == ProductUpdateState.修改.GetDescription())
                {
                    tempRiskStatus.Add(ProductUpdateState.修改);
                }

                if (roleCode == ProductUpdateState.确认.GetDescription())
                {
                    tempRiskStatus.Add(ProductUpdateState.确认);
                }
            }
        }

        return tempRiskStatus.ToArray();
    }

    public virtual ProductCategory Category { get; set; }

    #region 逻辑方法

    /// <summary>
    /// 根据传入的ID修改
    /// </summary>
    /// <param name="id"></param>
    /// <param name="productName"></param>
    /// <param name="productVersion"></param>
    /// <param name="productNumber"></param>
    /// <param name="positionNumber"></param>
    /// <param name="manufacturerId"></param>
    /// <param name="productCategoryId"></param>
    /// <returns></returns>
    public virtual Product Update(Guid id, string productName = null, string productVersion = null,
        string productNumber = null, string positionNumber = null, Guid? manufacturerId = default,
        Guid? productCategoryId = default)
    {
        // Acts only when id equals this product's Id; otherwise the product is returned unchanged.
        // On a match every argument overwrites its field, so omitted arguments set those fields to
        // null.
        if (Id == id)
        {
            ProductVersion = productVersion;
            ProductNumber = productNumber;
            ProductCategoryId = productCategoryId;
            ProductName = productName;
            PositionNumber = positionNumber;
            ManufacturerId = manufacturerId;
        }

        return this;
    }

    #endregion

    #region 构造函数

    /// <summary>
    /// Private parameterless constructor for the persistence layer.
    /// </summary>
    private Product()
    {
    }

    /// <summary>
    /// Assigns Id directly instead of passing it to the base constructor. TreeId can only be set
    /// here, since its setter is private.
    /// </summary>
    public Product(Guid id, Guid? treeId, string productName = null, string productVersion = null,
        string productNumber = null, string positionNumber = null, Guid? manufacturerId = default,
        Guid? productCategoryId = default, Guid? tenantId = default)
    {
        this.Id = id;
        this.TreeId = treeId;
        ProductVersion = productVersion;
        ProductNumber = productNumber;
        ProductCategoryId = productCategoryId;
        ProductName = productName;
        PositionNumber = positionNumber;
        ManufacturerId = manufacturerId;
        TenantId = tenantId;
    }

    #endregion
}
