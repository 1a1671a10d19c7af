using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;

namespace Jalrinix.DeviceManagement.Products;

/// <summary>
/// 产品仓储
/// </summary>
public interface IProductRepository : IRepository<Product, Guid>
{
    /// <summary>
    /// 获取由某产品模板创建的全部产品
    /// </summary>
    Task<List<Product>> GetListAllByTemplateIdAsync(Guid templateId);
}
