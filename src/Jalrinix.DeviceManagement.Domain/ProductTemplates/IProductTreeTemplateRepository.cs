using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;

namespace Jalrinix.DeviceManagement.ProductTemplates;

/// <summary>
/// 产品树模板仓储
/// </summary>
public interface IProductTreeTemplateRepository : IRepository<ProductTreeTemplate, Guid>
{
    /// <summary>
    /// 获取模板节点及其全部下级节点
    /// </summary>
    Task<List<ProductTreeTemplate>> GetWithChildrenAsync(Guid id, bool includeDetails);

    /// <summary>
    /// 查找产品树模板节点所属的产品模板
    /// </summary>
    Task<ProductTemplate> FindProductTemplateAsync(Guid productTreeTemplateId);
}
