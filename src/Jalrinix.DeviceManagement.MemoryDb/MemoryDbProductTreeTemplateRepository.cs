/*
 * In-memory store of product tree template nodes linked by ParentId. It offers one walk down a
 * subtree and one up to the root, where a lookup in the template repository finishes the search.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Jalrinix.DeviceManagement.ProductTemplates;
using Volo.Abp.Domain.Repositories.MemoryDb;

namespace Jalrinix.DeviceManagement.MemoryDb
{
    public class MemoryDbProductTreeTemplateRepository : MemoryDbRepository<ProductTreeTemplate, Guid>, IProductTreeTemplateRepository
    {
        private readonly IProductTemplateRepository _productTemplateRepository;

        public MemoryDbProductTreeTemplateRepository(IProductTemplateRepository productTemplates)
        {
            _productTemplateRepository = productTemplates;
        }

        /// <summary>
        /// 节点及其全部子孙节点
        /// </summary>
        public async Task<List<ProductTreeTemplate>> GetWithChildrenAsync(Guid id, bool includeDetails)
        {
            var all = await GetListAsync();
            var result = all.Where(x => x.Id == id).ToList();
            // The result list grows while this loop runs, so each appended child is itself
            // visited, breadth-first. For example, A with child B, and B with child C, gives [A,
            // B, C]. An unknown id gives an empty list.
            for (var i = 0; i < result.Count; i++)
            {
                result.AddRange(all.Where(x => x.ParentId == result[i].Id));
            }
            return result;
        }

        /// <summary>
        /// 节点所在产品树的产品模板（根节点的产品模板）
        /// </summary>
        public async Task<ProductTemplate> FindProductTemplateAsync(Guid productTreeTemplateId)
        {
            var node = await GetAsync(productTreeTemplateId);
            // GetAsync throws EntityNotFoundException if any id on the way up is missing.
            while (node.ParentId.HasValue)
            {
                node = await GetAsync(node.ParentId.Value);
            }
            // Gives null when no template points at the root, and throws when several do, since
            // the base FindAsync uses SingleOrDefault.
            return await _productTemplateRepository.FindAsync(x => x.ProductTreeTemplateId == node.Id);
        }
    }
}
