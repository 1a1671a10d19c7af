/*
 * In-memory product template repository with no members beyond those MemoryDbRepository provides.
 */
using System;
using Jalrinix.DeviceManagement.ProductTemplates;
using Volo.Abp.Domain.Repositories.MemoryDb;

namespace Jalrinix.DeviceManagement.MemoryDb
{
    public class MemoryDbProductTemplateRepository : MemoryDbRepository<ProductTemplate, Guid>, IProductTemplateRepository
    {
    }
}
