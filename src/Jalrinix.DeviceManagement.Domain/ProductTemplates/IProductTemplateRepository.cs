using System;
using Volo.Abp.Domain.Repositories;

namespace Jalrinix.DeviceManagement.ProductTemplates;

/// <summary>
/// 产品模板仓储
/// </summary>
public interface IProductTemplateRepository : IRepository<ProductTemplate, Guid>
{
}
