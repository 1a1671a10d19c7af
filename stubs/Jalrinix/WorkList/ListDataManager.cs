// Stand-in for Jalrinix.WorkList (the maker's work-list module): finding lists and linking files to their items, written from its callers in src/.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Jalrinix.AttachmentManagement.Attachments;
using Volo.Abp.DependencyInjection;

namespace Jalrinix.WorkList.ListDefine
{
    public interface IListDataManager
    {
        Task<ListData> FindAsync(string entityTypeName, string entityId);
        Task<List<ListDataItem>> FindItemsAsync(Guid listDataId);
        Task<List<Attachment>> GetAttachmentsAsync(ListDataItem item);
        Task LinkAttachmentToItemAsync(ListDataItem item, Attachment attachment);
    }

    public class ListDataManager : IListDataManager, ITransientDependency
    {
        private static readonly string ItemTypeName = typeof(ListDataItem).FullName;

        private readonly IListDataRepository _lists;
        private readonly IListDataItemRepository _items;
        private readonly IAttachmentManager _attachmentManager;

        public ListDataManager(IListDataRepository lists, IListDataItemRepository items, IAttachmentManager attachmentManager)
        {
            _lists = lists;
            _items = items;
            _attachmentManager = attachmentManager;
        }

        public async Task<ListData> FindAsync(string entityTypeName, string entityId)
        {
            var lists = await _lists.GetListAsync(x => x.EntityTypeName == entityTypeName && x.EntityId == entityId);
            return lists.FirstOrDefault();
        }

        public async Task<List<ListDataItem>> FindItemsAsync(Guid listDataId)
        {
            var items = await _items.GetListAsync(x => x.ListDataId == listDataId);
            return items.OrderBy(x => x.Sort).ToList();
        }

        public async Task<List<Attachment>> GetAttachmentsAsync(ListDataItem item)
        {
            var links = await _attachmentManager.GetListByEntityAsync(ItemTypeName, item.GetEntityId());
            return links.Where(x => x.File != null).Select(x => x.File).ToList();
        }

        public async Task LinkAttachmentToItemAsync(ListDataItem item, Attachment attachment)
        {
            await _attachmentManager.LinkEntityAsync(attachment.Id, ItemTypeName, item.GetEntityId());
        }
    }
}
