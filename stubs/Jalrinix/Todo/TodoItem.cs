// Stand-in for Jalrinix.Todo (the maker's to-do module): a to-do item and its repository, written from their callers in src/.
using System;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Domain.Repositories.MemoryDb;
using Volo.Abp.MultiTenancy;

namespace Jalrinix.Todo.Items
{
    public class TodoItem : AggregateRoot<Guid>, IMultiTenant
    {
        public TodoItem(Guid id, string title, Guid? tenantId = null) : base(id)
        {
            Title = title;
            TenantId = tenantId;
        }

        public string Title { get; private set; }
        public string OrderId { get; private set; }
        public string OrderCode { get; private set; }
        public Guid? TenantId { get; private set; }

        public void SetOrderCode(string orderId, string orderCode)
        {
            OrderId = orderId;
            OrderCode = orderCode;
        }
    }

    public interface ITodoItemRepository : IRepository<TodoItem, Guid>
    {
    }

    public class TodoItemRepository : MemoryDbRepository<TodoItem, Guid>, ITodoItemRepository
    {
    }
}
