using System;
using Volo.Abp.Domain.Repositories;

namespace Jalrinix.DeviceManagement.Products
{
    /// <summary>
    /// 产品树仓储
    /// </summary>
    public interface IProductTreeRepository : IRepository<ProductTree, Guid>
    {
    }
}
