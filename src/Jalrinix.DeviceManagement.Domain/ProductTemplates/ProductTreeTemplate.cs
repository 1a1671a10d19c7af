/*
 * Describes one node of a product-tree template: name, function, position number, node number,
 * level, profession, device requirement text, code, sort order, optional parent and manufacturer,
 * and its optional device versions. Nodes form a tree through ParentId, which
 * ProductTemplateManager matches against other nodes' Id when it copies each node into a product
 * tree. The public constructor sets every scalar field and Update rewrites the descriptive ones.
 * The small Set methods change single fields and return the node for chaining.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Jalrinix.AbpExtensions.Core.EntityExtensions;
using Jalrinix.DeviceManagement.Products;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace Jalrinix.DeviceManagement.ProductTemplates;

public class ProductTreeTemplate : FullAuditedAggregateRoot<Guid>, IMultiTenant, IHasExtraEntityId
{
    #region 类型

    public static string FullTypeName => typeof(ProductTreeTemplate).FullName;

    #endregion

    #region 构造函数

    /// <summary>
    /// Private parameterless constructor for the persistence layer.
    /// </summary>
    private ProductTreeTemplate()
    {
    }

    public ProductTreeTemplate(Guid id, string nodeName, string function, string positionNumber, int nodeNumber,
        string level, string profession, string deviceSpecAskFor, string code, int sortNum, Guid? parentId = default,
        Guid? manufacturerId = default, Guid? tenantId = default) : base(id)
    {
        NodeName = nodeName;
        Function = function;
        PositionNumber = positionNumber;
        NodeNumber = nodeNumber;
        SortNum = sortNum;
        Level = level;
        Profession = profession;
        DeviceSpecAskFor = deviceSpecAskFor;
        Code = code;
        SortNum = sortNum;
        ParentId = parentId;
        ManufacturerId = manufacturerId;
        TenantId = tenantId;
    }

    #endregion


    #region

    /// <summary>
    /// Does not touch Code, ParentId or TenantId. manufacturerId defaults to null, so omitting it
    /// clears any manufacturer already set.
    /// </summary>
    public virtual ProductTreeTemplate Update(string nodeName, string function, string positionNumber,
        int nodeNumber, int sortNum,
        string level, string profession, string deviceSpecAskFor, Guid? manufacturerId = default)
    {
        NodeName = nodeName;
        Function = function;
        PositionNumber = positionNumber;
        NodeNumber = nodeNumber;
        SortNum = sortNum;
        Level = level;
        Profession = profession;
        DeviceSpecAskFor = deviceSpecAskFor;
        SortNum = sortNum;
        ManufacturerId = manufacturerId;
        return this;
    }

    #endregion

    #region 属性

    /// <summary>
    /// 排序号
    /// </summary>
    public virtual int SortNum { get; private set; }

    /// <summary>
    /// 功能
    /// </summary>
    public virtual string Function { get; set; }


    public virtual Guid? TenantId { get; private set; }

    /// <summary>
    /// 节点名称
    /// </summary>
    [MaxLength(255)]
    public virtual string NodeName { get; private set; }

    public virtual ProductTreeTemplate SetNodeName(string value)
    {
        NodeName = value;
        return this;
    }


    /// <summary>
    /// 节点编数
    /// </summary>
    public virtual int NodeNumber { get; private set; }

    /// <summary>
    /// 层级
    /// </summary>
    public virtual string Level { get; set; }


    /// <summary>
    /// 专业
    /// </summary>
    public virtual string Profession { get; set; }

    /// <summary>
    /// 本级或下级对设备的要求
    /// </summary>
    public virtual string DeviceSpecAskFor { get; set; }

    public virtual string PositionNumber { get; private set; }
    public virtual Guid? ManufacturerId { get; set; }
    public virtual string Code { get; set; }

    public virtual ProductTreeTemplate SetCode(string code)
    {
        Code = code;
        return this;
    }


    /// <summary>
    /// Unlike most fields here it is publicly settable, so a node can be re-parented without
    /// calling Update.
    /// </summary>
    public virtual Guid? ParentId { get; set; }

    /// <summary>
    /// Replaces the whole OptionalDeviceVersions collection with the given list instead of adding
    /// to it.
    /// </summary>
    public virtual ProductTreeTemplate SetAccessoriesVersion(
        List<OptionalDeviceVersionTemplate> optionalDeviceVersions)
    {
        OptionalDeviceVersions = optionalDeviceVersions;
        return this;
    }

    /// <summary>
    /// Builds a one-entry dictionary with key ProductTreeTemplateId and this node's Id, and returns
    /// what the GetString extension makes of it. This serves as the node's IHasExtraEntityId id.
    /// </summary>
    public string GetEntityId()
    {
        return new Dictionary<string, object>
        {
            { "ProductTreeTemplateId", Id }
        }.GetString();
    }

    public virtual ICollection<OptionalDeviceVersionTemplate> OptionalDeviceVersions { get; private set; }

    #endregion
}
