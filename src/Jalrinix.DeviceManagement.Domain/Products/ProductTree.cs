/*
 * Models a node of a product tree: structure fields, product details, failure rate, and two
 * collections of asset bindings and optional device versions. Nodes are built directly or copied
 * from a ProductTreeTemplate by FromTemplate, which records the template id twice. The setters
 * return the same instance so calls can be chained, and Update changes fields only when the passed
 * code equals the current one. GetEntityId and GetIdFromEntityId both use the key ProductTreeId
 * when turning the node into an entity id string and back.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Jalrinix.AbpExtensions.Core.EntityExtensions;
using Jalrinix.DeviceManagement.Entities;
using Jalrinix.DeviceManagement.ProductTemplates;
using Volo.Abp;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace Jalrinix.DeviceManagement.Products
{
    /// <summary>
    /// 产品树
    /// </summary>
    public class ProductTree : FullAuditedAggregateRoot<Guid>, IMultiTenant, IHasExtraEntityId
    {
        /// <summary>
        /// The full type name of ProductTree, used as the entity type name that marks tree nodes,
        /// as in FailureModeEntityTypeHelper.
        /// </summary>
        public static string ExtendPropertyBusinessType => typeof(ProductTree).FullName;
        /// <summary>
        /// Copies the template's tree fields and leaves product version, number, category, name and
        /// RMS null with failure rate 0. template.Id is stored as both FromProductTreeId and
        /// ProductTreeTemplateId, and ParentId is the template's ParentId unchanged.
        /// </summary>
        public static ProductTree FromTemplate(Guid id, string code, ProductTreeTemplate template)
        {
            return new ProductTree(
                id,
                code,
                template.NodeName,
                template.Level,
                template.Profession,
                template.DeviceSpecAskFor,
                template.NodeNumber,
                template.ParentId,
                null,
                null,
                null,
                null,
                template.PositionNumber,
                template.Function,
                0,
                null,
                template.ManufacturerId,
                template.SortNum,
                template.TenantId
            ).SetFromProductTreeId(template.Id).SetProductTreeTemplateId(template.Id);
        }
        /// <summary>
        /// Creates both collections even without arguments, so AddAsset, RemoveAsset and reads
        /// never meet null.
        /// </summary>
        private ProductTree()
        {
            ProductTreeAssets= new Collection<ProductTreeAsset>();
            OptionalDeviceVersions = new Collection<OptionalDeviceVersion>();
        }

        /// <summary>
        /// Only the first six arguments are required; SystemType, ProductTreeTemplateId and
        /// FromProductTreeId are not set here and stay null.
        /// </summary>
        public ProductTree(Guid id, string code, string nodeName, string level, string profession
            , string deviceSpecAskFor, int nodeNumber = 1, Guid? parentId = null, string productVersion = null, string productNumber = null, Guid? productCategoryId = null, string productName = null, string positionNumber = null, string function = null, decimal failureRate = 0, string rms = null, Guid? manufacturerId = null, int sortNum = 0, Guid? tenantId = null)
        {
            Id = id;
            Code = code;
            NodeName = nodeName;
            NodeNumber = nodeNumber;
            ParentId = parentId;
            ProductVersion = productVersion;
            ProductNumber = productNumber;
            ProductCategoryId = productCategoryId;
            ProductName = productName;
            PositionNumber = positionNumber;
            Function = function;
            Level = level;
            FailureRate = failureRate;
            RMS = rms;
            ManufacturerId = manufacturerId;
            TenantId = tenantId;
            DeviceSpecAskFor = deviceSpecAskFor;
            Profession = profession;
            SortNum = sortNum;
            OptionalDeviceVersions = new Collection<OptionalDeviceVersion>();
            ProductTreeAssets= new Collection<ProductTreeAsset>();
        }

        /// <summary>
        /// Acts as a guard on Code: when code differs from the current Code nothing changes and the
        /// same instance is returned. E.g. a node with Code "P-01" updated with code "P-02" keeps
        /// every old value. Optional arguments left out overwrite fields with null, 1 or 0 rather
        /// than keeping the current values. SortNum, TenantId and SystemType are never touched.
        /// </summary>
        public ProductTree Update(
            string code,
            string nodeName,
            string level,
            string profession,
            string deviceSpecAskFor,
            int nodeNumber = 1,
            Guid? parentId = null,
            string productVersion = null,
            string productNumber = null,
            Guid? productCategoryId = null,
            string productName = null,
            string positionNumber = null,
            string function = null,
            decimal failureRate = 0,
            string rms = null,
            Guid? manufacturerId = null)
        {
            if (Code == code)
            {
                NodeName = nodeName;
                NodeNumber = nodeNumber;
                ParentId = parentId;
                ProductVersion = productVersion;
                ProductNumber = productNumber;
                ProductCategoryId = productCategoryId;
                ProductName = productName;
                PositionNumber = positionNumber;
                Function = function;
                Level = level;
                FailureRate = failureRate;
                RMS = rms;
                ManufacturerId = manufacturerId;
                Profession = profession;
                DeviceSpecAskFor = deviceSpecAskFor;
            }
            return this;
        }

        /// <summary>
        /// 租户
        /// </summary>
        public virtual Guid? TenantId { get; private set; }
        /// <summary>
        /// 产品树模板
        /// </summary>
        public virtual Guid? ProductTreeTemplateId { get; private set; }
        public virtual ProductTree SetProductTreeTemplateId(Guid productTreeTemplateId)
        {
            ProductTreeTemplateId = productTreeTemplateId;
            return this;
        }
        /// <summary>
        /// Calling without an argument clears the tenant.
        /// </summary>
        public virtual ProductTree SetTenantId(Guid? tenantId = null)
        {
            TenantId = tenantId;
            return this;
        }

        /// <summary>
        /// Replaces the entity Id; asset bindings added earlier still carry the old id in
        /// ProductTreeId.
        /// </summary>
        public virtual ProductTree SetId(Guid id)
        {
            Id = id;
            return this;
        }

        /// <summary>
        /// MaxLength is a data annotation; the setter itself does not enforce 255 characters.
        /// </summary>
        [MaxLength(255)]
        public virtual string NodeName { get; private set; }

        public virtual ProductTree SetNodeName(string value)
        {
            NodeName = value;
            return this;
        }

        /// <summary>
        /// Defaults to 1 when the constructor is called without a value.
        /// </summary>
        public virtual int NodeNumber { get; private set; }
        /// <summary>
        /// 产品版本
        /// </summary>
        public virtual string ProductVersion { get; set; }
        /// <summary>
        /// 产品分类ID
        /// </summary>
        public virtual Guid? ProductCategoryId { get; set; }

        public virtual ProductCategory Category { get; set; }

        /// <summary>
        /// 产品名称
        /// </summary>
        public virtual string ProductName { get; set; }

        /// <summary>
        /// 产品名称
        /// </summary>
        public virtual ProductTree SetProductName(string productName)
        {
            ProductName = productName;
            return this;
        }
        /// <summary>
        /// 位置编码
        /// </summary>
        public virtual string PositionNumber { get; set; }
        /// <summary>
        /// 功能描述
        /// </summary>
        public virtual string Function { get; set; }
        /// <summary>
        /// 级
        /// </summary>
        public virtual string Level { get; set; }
        
        public virtual string Profession { get; set; }

        public virtual string DeviceSpecAskFor { get; set; }

        /// <summary>
        /// 附加产品属性
        /// </summary>
        /// <param name="productName"></param>
        /// <param name="productNumber"></param>
        /// <param name="productVersion"></param>
        /// <returns></returns>
        public virtual ProductTree SetProduct(string productName, string productNumber, string productVersion)
        {
            ProductName = productName;
            ProductNumber = productNumber;
            ProductVersion = productVersion;
            return this;
        }
        
        /// <summary>
        /// 故障率
        /// </summary>
        public virtual decimal FailureRate { get; set; }

        public virtual ProductTree SetFailureRate(decimal failureRate)
        {
            FailureRate = failureRate;
            return this;
        }
        
        /// <summary>
        /// Set only by the constructor, for example from template.SortNum in FromTemplate; Update
        /// leaves it.
        /// </summary>
        public virtual int SortNum { get; private set; }

        /// <summary>
        /// 系统类型
        /// </summary>
        public virtual SystemTypes? SystemType { get; set; }
        /// <summary>
        /// RMS
        /// </summary>
        public virtual string RMS { get; set; }
        /// <summary>
        /// 制造商ID
        /// </summary>
        public virtual Guid? ManufacturerId { get; set; }

        public virtual string Code { get; set; }
        public virtual ProductTree SetCode(string code)
        {
            Code = code;
            return this;
        }
        public virtual string ProductNumber { get; set; }

        public virtual Guid? ParentId { get; set; }
        public virtual ProductTree SetParentId(Guid? parentId)
        {
            ParentId = parentId;
            return this;
        }

        /// <summary>
        /// Id of the source template when the node was built by FromTemplate; otherwise null.
        /// </summary>
        public virtual Guid? FromProductTreeId { get; private set; }

        public virtual ProductTree SetFromProductTreeId(Guid fromProductTreeId)
        {
            FromProductTreeId = fromProductTreeId;
            return this;
        }
        /// <summary>
        /// Replaces the collection with the passed list itself rather than merging into it.
        /// </summary>
        public virtual ProductTree SetAccessoriesVersion(List<OptionalDeviceVersion> optionalDeviceVersions)
        {
            OptionalDeviceVersions = optionalDeviceVersions;
            return this;
        }
        
        /// <summary>
        /// 移除一个资产
        /// </summary>
        /// <param name="assetCode"></param>
        /// <returns></returns>
        public virtual ProductTree RemoveAsset(string assetCode)
        {
            // Removes every binding with this asset code whose ProductTreeId equals the current
            // Id; a code that is not present is ignored.
            ProductTreeAssets.RemoveAll(t =>
                t.AssetCode == assetCode && t.ProductTreeId == Id);
            return this;
        }

        /// <summary>
        /// 添加一个资产
        /// </summary>
        /// <param name="assetCode"></param>
        /// <returns></returns>
        public virtual ProductTree AddAsset(string assetCode)
        {
            //如果资产不存在，增加该资产
            if (!ProductTreeAssets.Any(x =>
                x.AssetCode == assetCode))
            {
                // The check above compares only AssetCode, so adding "A1" twice leaves one
                // binding.
                ProductTreeAssets.Add(new ProductTreeAsset(assetCode,this.Id));
            }
            return this;
        }

        public static Guid GetIdFromEntityId(string entityId)
        {
            // Expects the entity id to parse into a map from string to Guid; a null result throws,
            // and a map without ProductTreeId throws KeyNotFoundException from the indexer.
            var obj = EntityTypeHelper.GetEntityType<Dictionary<string, Guid>>(entityId);
            if (obj == null)
            {
                throw new Exception($"{entityId}：解析出错！");
            }
            return obj["ProductTreeId"];
        }

        public string GetEntityId()
        {
            // Wraps Id under the key ProductTreeId, the same key GetIdFromEntityId reads.
            return new Dictionary<string, object>()
            {
                {"ProductTreeId", Id}
            }.GetString();
        }

        /// <summary>
        /// Assigned only in the constructors; entries are added and removed through AddAsset and
        /// RemoveAsset here.
        /// </summary>
        public virtual ICollection<ProductTreeAsset> ProductTreeAssets { get; private set;}
        /// <summary>
        /// Replaced as a whole by SetAccessoriesVersion.
        /// </summary>
        public virtual ICollection<OptionalDeviceVersion> OptionalDeviceVersions { get; private set;}
    }
}
