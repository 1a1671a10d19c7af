/*
 * In-memory product tree repository; everything it does is inherited from the generic base.
 */
using System;
using Jalrinix.DeviceManagement.Products;
using Volo.Abp.Domain.Repositories.MemoryDb;

namespace Jalrinix.DeviceManagement.MemoryDb
{
    public class MemoryDbProductTreeRepository : MemoryDbRepository<ProductTree, Guid>, IProductTreeRepository
    {
    }
}
