// Stand-in for ABP's DDD entities (Volo.Abp.Domain.Entities, .Auditing, .Events, .Events.Distributed),
// extra properties (Volo.Abp.Data), multi-tenancy and auditing markers, and the local event bus
// (Volo.Abp.EventBus), which calls every registered ILocalEventHandler<T> of an event.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Data;
using Volo.Abp.DependencyInjection;
using Volo.Abp.EventBus;

namespace Volo.Abp.Domain.Entities
{
    public interface IEntity
    {
        object[] GetKeys();
    }

    public interface IEntity<TKey> : IEntity
    {
        TKey Id { get; }
    }

    public abstract class Entity : IEntity
    {
        public abstract object[] GetKeys();
    }

    public abstract class Entity<TKey> : Entity, IEntity<TKey>
    {
        protected Entity()
        {
        }

        protected Entity(TKey id)
        {
            Id = id;
        }

        public virtual TKey Id { get; protected set; }

        public override object[] GetKeys() => new object[] { Id };
    }

    public interface IAggregateRoot
    {
        IEnumerable<object> GetLocalEvents();

        void ClearLocalEvents();
    }

    /// <summary>
    /// Unlike ABP's AggregateRoot, this stub has no ConcurrencyStamp property.
    /// </summary>
    public abstract class AggregateRoot<TKey> : Entity<TKey>, IAggregateRoot, IHasExtraProperties
    {
        private readonly List<object> _localEvents = new List<object>();

        protected AggregateRoot()
        {
            ExtraProperties = new ExtraPropertyDictionary();
        }

        protected AggregateRoot(TKey id) : base(id)
        {
            ExtraProperties = new ExtraPropertyDictionary();
        }

        public virtual ExtraPropertyDictionary ExtraProperties { get; protected set; }

        protected virtual void AddLocalEvent(object eventData) => _localEvents.Add(eventData);

        public virtual IEnumerable<object> GetLocalEvents() => _localEvents;

        public virtual void ClearLocalEvents() => _localEvents.Clear();
    }

    public class EntityNotFoundException : AbpException
    {
        public EntityNotFoundException(Type entityType, object id)
            : base($"There is no such an entity. Entity type: {entityType.FullName}, id: {id}")
        {
        }
    }
}

namespace Volo.Abp.Domain.Entities.Auditing
{
    using Volo.Abp.Domain.Entities;

    /// <summary>
    /// Only CreatorId is declared here, while ABP's CreationAuditedEntity also has CreationTime. So
    /// MemoryDatabase stamps a creation time only on types that implement IHasCreationTime
    /// themselves.
    /// </summary>
    public abstract class CreationAuditedEntity<TKey> : Entity<TKey>
    {
        protected CreationAuditedEntity()
        {
        }

        protected CreationAuditedEntity(TKey id) : base(id)
        {
        }

        public virtual Guid? CreatorId { get; set; }
    }

    /// <summary>
    /// Adds nothing in this stub, whereas ABP's FullAuditedEntity adds modification and
    /// soft-deletion properties such as IsDeleted, DeleterId and DeletionTime.
    /// </summary>
    public abstract class FullAuditedEntity<TKey> : CreationAuditedEntity<TKey>
    {
        protected FullAuditedEntity()
        {
        }

        protected FullAuditedEntity(TKey id) : base(id)
        {
        }
    }

    public abstract class AuditedAggregateRoot<TKey> : AggregateRoot<TKey>
    {
        protected AuditedAggregateRoot()
        {
        }

        protected AuditedAggregateRoot(TKey id) : base(id)
        {
        }

        public virtual Guid? CreatorId { get; set; }
    }

    public abstract class FullAuditedAggregateRoot<TKey> : AuditedAggregateRoot<TKey>
    {
        protected FullAuditedAggregateRoot()
        {
        }

        protected FullAuditedAggregateRoot(TKey id) : base(id)
        {
        }
    }
}

namespace Volo.Abp.Domain.Entities.Events
{
    public class EntityCreatedEventData<TEntity>
    {
        public EntityCreatedEventData(TEntity entity)
        {
            Entity = entity;
        }

        public TEntity Entity { get; }
    }

    public class EntityUpdatedEventData<TEntity>
    {
        public EntityUpdatedEventData(TEntity entity)
        {
            Entity = entity;
        }

        public TEntity Entity { get; }
    }
}

namespace Volo.Abp.Domain.Entities.Events.Distributed
{
    public class AbpDistributedEntityEventOptions
    {
        public EntitySelectorList AutoEventSelectors { get; } = new EntitySelectorList();

        public EtoMappingDictionary EtoMappings { get; } = new EtoMappingDictionary();
    }

    public class EntitySelectorList : List<Type>
    {
        public void Add<TEntity>() => Add(typeof(TEntity));
    }

    public class EtoMappingDictionary : Dictionary<Type, Type>
    {
        public void Add<TEntity, TEntityEto>() => this[typeof(TEntity)] = typeof(TEntityEto);
    }
}

namespace Volo.Abp.Data
{
    public interface IHasExtraProperties
    {
        ExtraPropertyDictionary ExtraProperties { get; }
    }

    public class ExtraPropertyDictionary : Dictionary<string, object>
    {
    }

    public static class HasExtraPropertiesExtensions
    {
        public static TSource SetProperty<TSource>(this TSource source, string name, object value)
            where TSource : IHasExtraProperties
        {
            source.ExtraProperties[name] = value;
            return source;
        }

        public static object GetProperty(this IHasExtraProperties source, string name)
            => source.ExtraProperties != null && source.ExtraProperties.TryGetValue(name, out var value) ? value : null;
    }
}

namespace Volo.Abp.MultiTenancy
{
    public interface IMultiTenant
    {
        Guid? TenantId { get; }
    }
}

namespace Volo.Abp.Auditing
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property)]
    public class AuditedAttribute : Attribute
    {
    }

    public interface IHasCreationTime
    {
        DateTime CreationTime { get; }
    }

    public interface IMustHaveCreator
    {
        Guid CreatorId { get; }
    }
}

namespace Volo.Abp.EventBus
{
    [AttributeUsage(AttributeTargets.Class)]
    public class EventNameAttribute : Attribute
    {
        public EventNameAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public interface ILocalEventHandler<in TEvent>
    {
        Task HandleEventAsync(TEvent eventData);
    }
}

namespace Volo.Abp.EventBus.Local
{
    public interface ILocalEventBus
    {
        Task PublishAsync(object eventData);
    }

    public class LocalEventBus : ILocalEventBus, ISingletonDependency
    {
        private readonly IServiceProvider _serviceProvider;

        public LocalEventBus(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        public async Task PublishAsync(object eventData)
        {
            var handlerType = typeof(ILocalEventHandler<>).MakeGenericType(eventData.GetType());
            var handle = handlerType.GetMethod(nameof(ILocalEventHandler<object>.HandleEventAsync));
            // Only handlers registered for exactly the runtime event type run, and they run at
            // once, in order. ABP's bus also reaches handlers of assignable event types and by
            // default defers publishing until the unit of work completes.
            foreach (var handler in _serviceProvider.GetServices(handlerType))
            {
                await (Task)handle.Invoke(handler, System.Reflection.BindingFlags.DoNotWrapExceptions, null, new[] { eventData }, null);
            }
        }
    }
}
