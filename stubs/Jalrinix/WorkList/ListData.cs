// Stand-in for Jalrinix.WorkList (the maker's work-list module): a list, written from its callers in src/.
using System;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;

namespace Jalrinix.WorkList.ListDefine
{
    public class ListData : AggregateRoot<Guid>, IMultiTenant
    {
        public ListData()
        {
        }

        public ListData(Guid id, string name, string description, bool isRelease, string businessName,
            string entityTypeName, string entityId, Guid? categoryId = null, Guid? parentId = null,
            Guid? tenantId = null) : base(id)
        {
            Name = name;
            Description = description;
            IsRelease = isRelease;
            BusinessName = businessName;
            EntityTypeName = entityTypeName;
            EntityId = entityId;
            CategoryId = categoryId;
            ParentId = parentId;
            TenantId = tenantId;
        }

        public string Name { get; private set; }
        public string Description { get; private set; }
        public bool IsRelease { get; private set; }
        public string BusinessName { get; private set; }
        public string EntityTypeName { get; private set; }
        public string EntityId { get; private set; }
        public Guid? CategoryId { get; private set; }
        public Guid? ParentId { get; private set; }
        public Guid? TenantId { get; private set; }
    }
}
