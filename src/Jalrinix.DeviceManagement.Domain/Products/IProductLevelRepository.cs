using System;
using Volo.Abp.Domain.Repositories;

namespace Jalrinix.DeviceManagement.Products;

/// <summary>
/// 产品层级仓储
/// </summary>
public interface IProductLevelRepository : IRepository<ProductLevel, Guid>
{
}
