/*
 * In-memory product repository whose one addition lists the products with a given
 * ProductTemplateId, or an empty list when none match.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Jalrinix.DeviceManagement.Products;
using Volo.Abp.Domain.Repositories.MemoryDb;

namespace Jalrinix.DeviceManagement.MemoryDb
{
    public class MemoryDbProductRepository : MemoryDbRepository<Product, Guid>, IProductRepository
    {
        public Task<List<Product>> GetListAllByTemplateIdAsync(Guid templateId)
            => GetListAsync(x => x.ProductTemplateId == templateId);
    }
}
