using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Jalrinix.DeviceManagement.Products;

namespace Jalrinix.DeviceManagement.ProductTemplates;

/// <summary>
/// 产品模板领域服务
/// </summary>
public interface IProductTemplateManager
{
    /// <summary>
    /// 复制子树
    /// </summary>
    Task<List<ProductTree>> CopySubTreesAsync(Guid productTreeTemplateId, Guid targetProductTreeId);

    /// <summary>
    /// 由产品模板创建产品
    /// </summary>
    Task<Product> CopyToProductAsync(ProductTemplate productTemplate, string productName = null);
}
