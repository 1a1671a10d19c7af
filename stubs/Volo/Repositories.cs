// Stand-in for ABP's repositories and its in-memory database provider (Volo.Abp.Domain.Repositories,
// Volo.Abp.MemoryDb): one store per entity type for the whole application; an aggregate's child entities
// (the entities in its collections) stored and removed with it, as a database's rows would be; IMultiTenant
// rows seen only by their current tenant; queryables that EF Core's async operators accept; insert and
// update publish EntityCreatedEventData<T> / EntityUpdatedEventData<T> and the aggregate's local events;
// saving an entity or a child fills its creation time and creator, where still unset, from the clock and the current user.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore.Query;
using Volo.Abp.Auditing;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Entities.Events;
using Volo.Abp.EventBus.Local;
using Volo.Abp.MultiTenancy;
using Volo.Abp.Users;

namespace Volo.Abp.Domain.Repositories
{
    public interface IRepository<TEntity, TKey> : IQueryable<TEntity>
        where TEntity : class, IEntity<TKey>
    {
        Task<TEntity> GetAsync(TKey id);

        Task<TEntity> FindAsync(TKey id);

        Task<TEntity> FindAsync(Expression<Func<TEntity, bool>> predicate);

        Task<List<TEntity>> GetListAsync();

        Task<List<TEntity>> GetListAsync(Expression<Func<TEntity, bool>> predicate);

        Task<IQueryable<TEntity>> GetQueryableAsync();

        Task<TEntity> InsertAsync(TEntity entity, bool autoSave = false);

        Task InsertManyAsync(IEnumerable<TEntity> entities, bool autoSave = false);

        Task<TEntity> UpdateAsync(TEntity entity, bool autoSave = false);

        Task DeleteAsync(TKey id);

        Task DeleteAsync(TEntity entity);

        Task DeleteAsync(Expression<Func<TEntity, bool>> predicate);

        Task DeleteManyAsync(IEnumerable<TEntity> entities);
    }

    public static class RepositoryExtensions
    {
        /// <summary>In memory every collection is already loaded.</summary>
        public static Task EnsureCollectionLoadedAsync<TEntity, TKey, TProperty>(this IRepository<TEntity, TKey> repository,
            TEntity entity, Expression<Func<TEntity, IEnumerable<TProperty>>> propertyExpression)
            where TEntity : class, IEntity<TKey>
            where TProperty : class
            => Task.CompletedTask;
    }
}

namespace Volo.Abp.Domain.Repositories.MemoryDb
{
    public class MemoryDatabase : ISingletonDependency
    {
        private readonly Dictionary<Type, List<IEntity>> _tables = new Dictionary<Type, List<IEntity>>();
        private readonly ConditionalWeakTable<IEntity, List<IEntity>> _children = new ConditionalWeakTable<IEntity, List<IEntity>>();
        private readonly ICurrentUser _currentUser;

        public MemoryDatabase(ICurrentUser currentUser)
        {
            _currentUser = currentUser;
        }

        public List<IEntity> Table(Type entityType)
        {
            lock (_tables)
            {
                if (!_tables.TryGetValue(entityType, out var table))
                {
                    _tables[entityType] = table = new List<IEntity>();
                }
                return table;
            }
        }

        /// <summary>
        /// Stores the very instance passed in, not a copy, unlike ABP's in-memory provider, which
        /// serializes entities. An entity that is loaded and then changed in memory is therefore
        /// already changed in the store, even without UpdateAsync.
        /// </summary>
        public void Save(IEntity entity)
        {
            SetCreationProperties(entity);
            var table = Table(entity.GetType());
            var index = table.FindIndex(row => row.GetKeys().SequenceEqual(entity.GetKeys()));
            if (index < 0)
            {
                table.Add(entity);
            }
            else
            {
                table[index] = entity;
            }

            var children = ChildrenOf(entity);
            if (_children.TryGetValue(entity, out var savedChildren))
            {
                foreach (var removed in savedChildren.Except(children))
                {
                    Remove(removed);
                }
            }
            _children.AddOrUpdate(entity, children);
            children.ForEach(Save);
        }

        public void Remove(IEntity entity)
        {
            Table(entity.GetType()).RemoveAll(row => row.GetKeys().SequenceEqual(entity.GetKeys()));
            if (_children.TryGetValue(entity, out var children))
            {
                children.ForEach(Remove);
                _children.Remove(entity);
            }
        }

        private void SetCreationProperties(IEntity entity)
        {
            if (entity is IHasCreationTime { CreationTime.Ticks: 0 })
            {
                // Takes DateTime.Now directly, whereas ABP's audit property setter takes the time
                // from IClock.
                Property(entity, nameof(IHasCreationTime.CreationTime)).SetValue(entity, DateTime.Now);
            }
            var creatorId = Property(entity, nameof(IMustHaveCreator.CreatorId));
            if (_currentUser.Id.HasValue && (creatorId?.PropertyType == typeof(Guid) || creatorId?.PropertyType == typeof(Guid?))
                && Guid.Empty.Equals(creatorId.GetValue(entity) ?? Guid.Empty))
            {
                creatorId.SetValue(entity, _currentUser.Id);
            }
        }

        /// <summary>The property as its declaring type holds it, so that a private setter can be called.</summary>
        private static PropertyInfo Property(IEntity entity, string name)
        {
            var property = entity.GetType().GetProperty(name);
            return property?.DeclaringType.GetProperty(name);
        }

        private static List<IEntity> ChildrenOf(IEntity entity)
        {
            return entity.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.GetIndexParameters().Length == 0 && p.PropertyType != typeof(string)
                            && typeof(IEnumerable).IsAssignableFrom(p.PropertyType)
                            && p.GetCustomAttribute<NotMappedAttribute>() == null)
                .SelectMany(p => (p.GetValue(entity) as IEnumerable)?.OfType<IEntity>() ?? Enumerable.Empty<IEntity>())
                .Where(child => child is not IAggregateRoot)
                .ToList();
        }
    }

    public class MemoryDbRepository<TEntity, TKey> : IRepository<TEntity, TKey>, ITransientDependency
        where TEntity : class, IEntity<TKey>
    {
        public MemoryDatabase Database { get; set; }

        public ICurrentTenant CurrentTenant { get; set; }

        public ILocalEventBus LocalEventBus { get; set; }

        protected virtual List<TEntity> Rows()
        {
            return Database.Table(typeof(TEntity)).Cast<TEntity>()
                .Where(row => row is not IMultiTenant multiTenant || multiTenant.TenantId == CurrentTenant.Id)
                .ToList();
        }

        public virtual Task<IQueryable<TEntity>> GetQueryableAsync()
            => Task.FromResult<IQueryable<TEntity>>(new AsyncQueryable<TEntity>(Rows()));

        public virtual async Task<TEntity> FindAsync(TKey id)
            => Rows().FirstOrDefault(row => EqualityComparer<TKey>.Default.Equals(row.Id, id));

        public virtual async Task<TEntity> GetAsync(TKey id)
            => await FindAsync(id) ?? throw new EntityNotFoundException(typeof(TEntity), id);

        public virtual async Task<TEntity> FindAsync(Expression<Func<TEntity, bool>> predicate)
            => Rows().SingleOrDefault(predicate.Compile());

        public virtual async Task<List<TEntity>> GetListAsync() => Rows();

        public virtual async Task<List<TEntity>> GetListAsync(Expression<Func<TEntity, bool>> predicate)
            => Rows().Where(predicate.Compile()).ToList();

        /// <summary>
        /// The Id is stored as given. ABP's repository fills an empty Guid Id from the GUID
        /// generator, but here an entity built with Guid.Empty keeps it, and a second such insert
        /// replaces the first row.
        /// </summary>
        public virtual async Task<TEntity> InsertAsync(TEntity entity, bool autoSave = false)
        {
            Database.Save(entity);
            await PublishEventsAsync(typeof(EntityCreatedEventData<>), entity);
            return entity;
        }

        public virtual async Task InsertManyAsync(IEnumerable<TEntity> entities, bool autoSave = false)
        {
            foreach (var entity in entities.ToList())
            {
                await InsertAsync(entity, autoSave);
            }
        }

        public virtual async Task<TEntity> UpdateAsync(TEntity entity, bool autoSave = false)
        {
            Database.Save(entity);
            await PublishEventsAsync(typeof(EntityUpdatedEventData<>), entity);
            return entity;
        }

        public virtual async Task DeleteAsync(TEntity entity) => Database.Remove(entity);

        public virtual async Task DeleteAsync(TKey id)
        {
            var entity = await FindAsync(id);
            if (entity != null)
            {
                await DeleteAsync(entity);
            }
        }

        public virtual async Task DeleteAsync(Expression<Func<TEntity, bool>> predicate)
            => await DeleteManyAsync(await GetListAsync(predicate));

        public virtual async Task DeleteManyAsync(IEnumerable<TEntity> entities)
        {
            foreach (var entity in entities.ToList())
            {
                await DeleteAsync(entity);
            }
        }

        private async Task PublishEventsAsync(Type eventType, TEntity entity)
        {
            await LocalEventBus.PublishAsync(Activator.CreateInstance(eventType.MakeGenericType(entity.GetType()), entity));
            if (entity is IAggregateRoot aggregateRoot)
            {
                var localEvents = aggregateRoot.GetLocalEvents().ToList();
                aggregateRoot.ClearLocalEvents();
                foreach (var localEvent in localEvents)
                {
                    await LocalEventBus.PublishAsync(localEvent);
                }
            }
        }

        public Type ElementType => typeof(TEntity);

        public Expression Expression => new AsyncQueryable<TEntity>(Rows()).AsQueryable().Expression;

        public IQueryProvider Provider => new AsyncQueryable<TEntity>(Rows()).AsQueryable().Provider;

        public IEnumerator<TEntity> GetEnumerator() => Rows().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>A LINQ-to-objects queryable whose provider EF Core's async operators accept.</summary>
    internal class AsyncQueryable<T> : EnumerableQuery<T>, IAsyncEnumerable<T>, IQueryable<T>
    {
        public AsyncQueryable(IEnumerable<T> rows) : base(rows)
        {
        }

        public AsyncQueryable(Expression expression) : base(expression)
        {
        }

        IQueryProvider IQueryable.Provider => new AsyncQueryProvider(this);

        public async IAsyncEnumerator<T> GetAsyncEnumerator(CancellationToken cancellationToken = default)
        {
            foreach (var item in (IEnumerable<T>)this)
            {
                yield return item;
            }
        }
    }

    internal class AsyncQueryProvider : IAsyncQueryProvider
    {
        private static readonly MethodInfo ExecuteMethod = typeof(IQueryProvider).GetMethods()
            .Single(m => m.Name == nameof(IQueryProvider.Execute) && m.IsGenericMethod);

        private readonly IQueryProvider _inner;

        public AsyncQueryProvider(IQueryProvider inner)
        {
            _inner = inner;
        }

        public IQueryable CreateQuery(Expression expression)
            => (IQueryable)Activator.CreateInstance(typeof(AsyncQueryable<>).MakeGenericType(expression.Type.GetGenericArguments()[0]), expression);

        public IQueryable<TElement> CreateQuery<TElement>(Expression expression) => new AsyncQueryable<TElement>(expression);

        public object Execute(Expression expression) => _inner.Execute(expression);

        public TResult Execute<TResult>(Expression expression) => _inner.Execute<TResult>(expression);

        public TResult ExecuteAsync<TResult>(Expression expression, CancellationToken cancellationToken = default)
        {
            var resultType = typeof(TResult).GetGenericArguments()[0];
            var result = ExecuteMethod.MakeGenericMethod(resultType).Invoke(_inner, BindingFlags.DoNotWrapExceptions, null, new object[] { expression }, null);
            return (TResult)typeof(Task).GetMethod(nameof(Task.FromResult)).MakeGenericMethod(resultType).Invoke(null, new[] { result });
        }
    }
}
