/*
 * In-memory product level repository; the base class provides all storage and lookups by id or
 * predicate.
 */
using System;
using Jalrinix.DeviceManagement.Products;
using Volo.Abp.Domain.Repositories.MemoryDb;

namespace Jalrinix.DeviceManagement.MemoryDb
{
    public class MemoryDbProductLevelRepository : MemoryDbRepository<ProductLevel, Guid>, IProductLevelRepository
    {
    }
}
