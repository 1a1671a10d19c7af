// Stand-in for Jalrinix.WorkList (the maker's work-list module): list repositories, written from their callers in src/.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Domain.Repositories.MemoryDb;

namespace Jalrinix.WorkList.ListDefine
{
    public interface IListDataRepository : IRepository<ListData, Guid>
    {
        Task<ListDataWithDetails> GetWithDetailsAsync(Guid id);
    }

    public interface IListDataItemRepository : IRepository<ListDataItem, Guid>
    {
        Task<List<ListDataItem>> GetListByBusinessAsync(string entityTypeName, string entityId);
    }

    public class ListDataRepository : MemoryDbRepository<ListData, Guid>, IListDataRepository
    {
        // The item repository takes this one, so it is looked up when needed rather than taken in the constructor.
        private readonly IServiceProvider _serviceProvider;

        public ListDataRepository(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        public async Task<ListDataWithDetails> GetWithDetailsAsync(Guid id)
        {
            var list = await GetAsync(id);
            var items = await _serviceProvider.GetRequiredService<IListDataItemRepository>()
                .GetListAsync(x => x.ListDataId == id);
            return new ListDataWithDetails { List = list, Items = items.OrderBy(x => x.Sort).ToList() };
        }
    }

    public class ListDataItemRepository : MemoryDbRepository<ListDataItem, Guid>, IListDataItemRepository
    {
        private readonly IListDataRepository _lists;

        public ListDataItemRepository(IListDataRepository lists)
        {
            _lists = lists;
        }

        public async Task<List<ListDataItem>> GetListByBusinessAsync(string entityTypeName, string entityId)
        {
            var lists = await _lists.GetListAsync(x => x.EntityTypeName == entityTypeName && x.EntityId == entityId);
            var listIds = lists.Select(x => x.Id).ToList();
            var items = await GetListAsync(x => listIds.Contains(x.ListDataId));
            return items.OrderBy(x => x.Sort).ToList();
        }
    }
}
