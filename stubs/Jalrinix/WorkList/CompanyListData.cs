// Stand-in for Jalrinix.WorkList (the maker's work-list module): company lists, their items and repositories, written from their callers in src/.
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using Jalrinix.AttachmentManagement.Attachments;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Domain.Repositories.MemoryDb;
using Volo.Abp.MultiTenancy;

namespace Jalrinix.WorkList.CompanyListDatas
{
    public class CompanyListData : AggregateRoot<Guid>, IMultiTenant
    {
        public CompanyListData(Guid id, string name, string description, bool isRelease, string businessName,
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

    public class CompanyListDataItem : Entity<Guid>, IMultiTenant
    {
        public CompanyListDataItem(Guid id, Guid companyListDataId, string name, string group, string description,
            string entityTypeName, string entityId, int sort, Guid? tenantId = null) : base(id)
        {
            CompanyListDataId = companyListDataId;
            Name = name;
            Group = group;
            Description = description;
            EntityTypeName = entityTypeName;
            EntityId = entityId;
            Sort = sort;
            TenantId = tenantId;
        }

        public Guid CompanyListDataId { get; private set; }
        public string Name { get; private set; }
        public string Group { get; private set; }
        public string Description { get; private set; }
        public string EntityTypeName { get; private set; }
        public string EntityId { get; private set; }
        public int Sort { get; private set; }
        public Guid? TenantId { get; private set; }

        // Not stored: the callers fill it from the attachment module.
        [NotMapped]
        public List<Attachment> Attachments { get; set; } = new List<Attachment>();
    }

    public class CompanyListDataWithDetails
    {
        public CompanyListDataWithDetails(CompanyListData list, IEnumerable<CompanyListDataItem> items)
        {
            List = list;
            Items = items;
        }

        public CompanyListData List { get; }
        public IEnumerable<CompanyListDataItem> Items { get; }
    }

    public interface ICompanyListDataRepository : IRepository<CompanyListData, Guid>
    {
    }

    public interface ICompanyListDataItemRepository : IRepository<CompanyListDataItem, Guid>
    {
    }

    public class CompanyListDataRepository : MemoryDbRepository<CompanyListData, Guid>, ICompanyListDataRepository
    {
    }

    public class CompanyListDataItemRepository : MemoryDbRepository<CompanyListDataItem, Guid>, ICompanyListDataItemRepository
    {
    }
}
