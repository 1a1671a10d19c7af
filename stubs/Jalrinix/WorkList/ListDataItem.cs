// Stand-in for Jalrinix.WorkList (the maker's work-list module): an item of a list, written from its callers in src/.
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using Jalrinix.AbpExtensions.Core.EntityExtensions;
using Jalrinix.AttachmentManagement.Attachments;
using Volo.Abp.Data;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;

namespace Jalrinix.WorkList.ListDefine
{
    public class ListDataItem : Entity<Guid>, IHasExtraProperties, IMultiTenant, IHasExtraEntityId
    {
        public ListDataItem(Guid id, Guid listDataId, string name, string group, string description,
            string entityTypeName, string entityId, int sort, Guid? tenantId) : base(id)
        {
            ListDataId = listDataId;
            Name = name;
            Group = group;
            Description = description;
            EntityTypeName = entityTypeName;
            EntityId = entityId;
            Sort = sort;
            TenantId = tenantId;
        }

        public Guid ListDataId { get; private set; }
        public string Name { get; private set; }
        public string Group { get; private set; }
        public string Description { get; private set; }
        public string EntityTypeName { get; private set; }
        public string EntityId { get; private set; }
        public int Sort { get; private set; }
        public Guid? TenantId { get; private set; }
        public ExtraPropertyDictionary ExtraProperties { get; private set; } = new ExtraPropertyDictionary();

        // Not stored: the callers fill it from the attachment module.
        [NotMapped]
        public List<Attachment> Attachments { get; set; } = new List<Attachment>();

        public ListDataItem SetProperty(string name, object value)
        {
            ExtraProperties[name] = value;
            return this;
        }

        public string GetEntityId()
        {
            return EntityTypeHelper.GetString(new Dictionary<string, object> { { "ListDataItemId", Id } });
        }
    }
}
