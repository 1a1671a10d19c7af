// Stand-in for the rest of the ABP framework that the module calls: domain services, GUID generator, current
// tenant, current user (set by the host or a test for a scope; no sign-in), unit of work (the in-memory store
// writes at once), data seeding, settings (values from configuration "Settings:<name>", else the definition's
// default), IDistributedCache<T> handed on to Microsoft.Extensions.Caching.Memory, localizable strings,
// background job names, specifications, and the framework's module classes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Caching.Distributed;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Caching;
using Volo.Abp.Data;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Guids;
using Volo.Abp.Localization;
using Volo.Abp.Modularity;
using Volo.Abp.MultiTenancy;

namespace Volo.Abp.Domain
{
    public class AbpDddDomainModule : AbpModule
    {
        public override void ConfigureServices(ServiceConfigurationContext context)
        {
            context.Services.AddMemoryCache();
            context.Services.AddSingleton(typeof(IDistributedCache<>), typeof(DistributedCache<>));
            context.Services.AddSingleton(typeof(IDataFilter<>), typeof(DataFilter<>));
        }
    }
}

namespace Volo.Abp.Domain.Services
{
    public interface IDomainService : ITransientDependency
    {
    }

    public abstract class DomainService : IDomainService
    {
        public IAbpLazyServiceProvider LazyServiceProvider { get; set; }

        public IGuidGenerator GuidGenerator { get; set; }

        public ICurrentTenant CurrentTenant { get; set; }
    }
}

namespace Volo.Abp.Guids
{
    public interface IGuidGenerator
    {
        Guid Create();
    }

    public class SimpleGuidGenerator : IGuidGenerator, ISingletonDependency
    {
        /// <summary>
        /// Ids here are random. ABP registers SequentialGuidGenerator as the default
        /// IGuidGenerator, which produces ordered values.
        /// </summary>
        public Guid Create() => Guid.NewGuid();
    }
}

namespace Volo.Abp.MultiTenancy
{
    public interface ICurrentTenant
    {
        Guid? Id { get; }

        IDisposable Change(Guid? id, string name = null);
    }

    public class CurrentTenant : ICurrentTenant, ISingletonDependency
    {
        private readonly AsyncLocal<Guid?> _id = new AsyncLocal<Guid?>();

        public Guid? Id => _id.Value;

        /// <summary>
        /// The name argument is ignored, and this stub has no Name or IsAvailable; ABP's
        /// CurrentTenant keeps both.
        /// </summary>
        public IDisposable Change(Guid? id, string name = null) => IdScope.Change(_id, id);
    }

    /// <summary>Sets an ambient id for a scope; disposing it puts the previous id back.</summary>
    internal class IdScope : IDisposable
    {
        private readonly AsyncLocal<Guid?> _id;
        private readonly Guid? _parentId;

        private IdScope(AsyncLocal<Guid?> id)
        {
            _id = id;
            _parentId = id.Value;
        }

        public static IDisposable Change(AsyncLocal<Guid?> id, Guid? value)
        {
            var scope = new IdScope(id);
            id.Value = value;
            return scope;
        }

        public void Dispose() => _id.Value = _parentId;
    }
}

namespace Volo.Abp.Users
{
    public interface ICurrentUser
    {
        Guid? Id { get; }

        IDisposable Change(Guid? id);
    }

    public class CurrentUser : ICurrentUser, ISingletonDependency
    {
        private readonly AsyncLocal<Guid?> _id = new AsyncLocal<Guid?>();

        public Guid? Id => _id.Value;

        /// <summary>
        /// ABP's ICurrentUser has no Change method and reads the signed-in principal. Here Id stays
        /// null until a scope sets it, and while it is null MemoryDatabase leaves creator ids
        /// unset.
        /// </summary>
        public IDisposable Change(Guid? id) => IdScope.Change(_id, id);
    }
}

namespace Volo.Abp.Uow
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Interface)]
    public class UnitOfWorkAttribute : Attribute
    {
    }

    public interface IUnitOfWork : IDisposable
    {
        Task CompleteAsync();
    }

    public interface IUnitOfWorkManager
    {
        IUnitOfWork Begin(bool requiresNew = false);
    }

    /// <summary>The in-memory store writes at once: a unit of work has nothing left to save.</summary>
    public class UnitOfWorkManager : IUnitOfWorkManager, ISingletonDependency
    {
        /// <summary>
        /// requiresNew is ignored, and disposing without CompleteAsync discards nothing, whereas an
        /// ABP unit of work disposed without completing rolls its changes back.
        /// </summary>
        public IUnitOfWork Begin(bool requiresNew = false) => new UnitOfWork();

        private class UnitOfWork : IUnitOfWork
        {
            public Task CompleteAsync() => Task.CompletedTask;

            public void Dispose()
            {
            }
        }
    }
}

namespace Volo.Abp.Data
{
    public class DataSeedContext
    {
        public DataSeedContext(Guid? tenantId = null)
        {
            TenantId = tenantId;
        }

        public Guid? TenantId { get; }
    }

    public interface IDataSeedContributor
    {
        Task SeedAsync(DataSeedContext context);
    }

    public interface IDataSeeder
    {
        Task SeedAsync(DataSeedContext context);
    }

    public class DataSeeder : IDataSeeder, ITransientDependency
    {
        private readonly IEnumerable<IDataSeedContributor> _contributors;

        public DataSeeder(IEnumerable<IDataSeedContributor> contributors)
        {
            _contributors = contributors;
        }

        public async Task SeedAsync(DataSeedContext context)
        {
            foreach (var contributor in _contributors)
            {
                await contributor.SeedAsync(context);
            }
        }
    }

    /// <summary>Data filters are always on in this stand-in (the in-memory repository applies the tenant filter).</summary>
    public interface IDataFilter<TFilter> where TFilter : class
    {
    }

    public class DataFilter<TFilter> : IDataFilter<TFilter> where TFilter : class
    {
    }
}

namespace Volo.Abp.Settings
{
    public class SettingDefinition
    {
        public SettingDefinition(string name, string defaultValue = null, LocalizableString displayName = null,
            bool isVisibleToClients = false)
        {
            Name = name;
            DefaultValue = defaultValue;
            DisplayName = displayName;
            IsVisibleToClients = isVisibleToClients;
        }

        public string Name { get; }

        public string DefaultValue { get; set; }

        public LocalizableString DisplayName { get; set; }

        public bool IsVisibleToClients { get; set; }
    }

    public interface ISettingDefinitionContext
    {
        void Add(params SettingDefinition[] definitions);
    }

    public interface ISettingDefinitionProvider
    {
        void Define(ISettingDefinitionContext context);
    }

    public abstract class SettingDefinitionProvider : ISettingDefinitionProvider, ITransientDependency
    {
        public abstract void Define(ISettingDefinitionContext context);
    }

    public interface ISettingDefinitionManager
    {
        SettingDefinition GetOrNull(string name);

        IReadOnlyList<SettingDefinition> GetAll();
    }

    public class SettingDefinitionManager : ISettingDefinitionManager, ISingletonDependency
    {
        private readonly Lazy<Dictionary<string, SettingDefinition>> _definitions;

        public SettingDefinitionManager(IEnumerable<ISettingDefinitionProvider> providers)
        {
            _definitions = new Lazy<Dictionary<string, SettingDefinition>>(() =>
            {
                var context = new SettingDefinitionContext();
                foreach (var provider in providers)
                {
                    provider.Define(context);
                }
                return context.Definitions;
            });
        }

        public SettingDefinition GetOrNull(string name) => _definitions.Value.GetValueOrDefault(name);

        public IReadOnlyList<SettingDefinition> GetAll() => _definitions.Value.Values.ToList();

        private class SettingDefinitionContext : ISettingDefinitionContext
        {
            public Dictionary<string, SettingDefinition> Definitions { get; } = new Dictionary<string, SettingDefinition>();

            public void Add(params SettingDefinition[] definitions)
            {
                foreach (var definition in definitions)
                {
                    Definitions[definition.Name] = definition;
                }
            }
        }
    }

    public interface ISettingProvider
    {
        Task<string> GetOrNullAsync(string name);
    }

    public class ConfigurationSettingProvider : ISettingProvider, ITransientDependency
    {
        private readonly ISettingDefinitionManager _settingDefinitionManager;
        private readonly IConfiguration _configuration;

        public ConfigurationSettingProvider(ISettingDefinitionManager settingDefinitionManager, IConfiguration configuration)
        {
            _settingDefinitionManager = settingDefinitionManager;
            _configuration = configuration;
        }

        /// <summary>
        /// An undefined name still reads configuration and otherwise gives null. ABP's setting
        /// provider throws for a name no provider defined, and it also consults user, tenant and
        /// global values.
        /// </summary>
        public Task<string> GetOrNullAsync(string name)
            => Task.FromResult(_configuration["Settings:" + name] ?? _settingDefinitionManager.GetOrNull(name)?.DefaultValue);
    }

    public static class SettingProviderExtensions
    {
        public static async Task<bool> IsTrueAsync(this ISettingProvider settingProvider, string name)
            => string.Equals(await settingProvider.GetOrNullAsync(name), "true", StringComparison.OrdinalIgnoreCase);
    }
}

namespace Volo.Abp.SettingManagement
{
    public class AbpSettingManagementDomainModule : AbpModule
    {
    }
}

namespace Volo.Abp.Caching
{
    public interface IDistributedCache<TCacheItem> where TCacheItem : class
    {
        Task<TCacheItem> GetOrAddAsync(string key, Func<Task<TCacheItem>> factory,
            Func<DistributedCacheEntryOptions> optionsFactory = null);
    }

    /// <summary>Keys are kept apart per cache item type and per tenant; a null value is not cached.</summary>
    public class DistributedCache<TCacheItem> : IDistributedCache<TCacheItem> where TCacheItem : class
    {
        private readonly IMemoryCache _memoryCache;
        private readonly ICurrentTenant _currentTenant;

        public DistributedCache(IMemoryCache memoryCache, ICurrentTenant currentTenant)
        {
            _memoryCache = memoryCache;
            _currentTenant = currentTenant;
        }

        /// <summary>
        /// Items are stored and returned as the same instance, so changing a returned item changes
        /// the cached one. ABP serializes items, locks so that one caller runs the factory for a
        /// key, and applies a global 20-minute sliding expiration when no options are given; here
        /// entries without options never expire.
        /// </summary>
        public async Task<TCacheItem> GetOrAddAsync(string key, Func<Task<TCacheItem>> factory,
            Func<DistributedCacheEntryOptions> optionsFactory = null)
        {
            var cacheKey = $"{typeof(TCacheItem).FullName},t:{_currentTenant.Id},k:{key}";
            if (_memoryCache.TryGetValue(cacheKey, out TCacheItem item))
            {
                return item;
            }
            item = await factory();
            if (item != null)
            {
                var options = optionsFactory?.Invoke();
                _memoryCache.Set(cacheKey, item, new MemoryCacheEntryOptions
                {
                    AbsoluteExpiration = options?.AbsoluteExpiration,
                    AbsoluteExpirationRelativeToNow = options?.AbsoluteExpirationRelativeToNow,
                    SlidingExpiration = options?.SlidingExpiration
                });
            }
            return item;
        }
    }
}

namespace Volo.Abp.Localization
{
    public class LocalizableString
    {
        public LocalizableString(Type resourceType, string name)
        {
            ResourceType = resourceType;
            Name = name;
        }

        public Type ResourceType { get; }

        public string Name { get; }
    }
}

namespace Volo.Abp.BackgroundJobs
{
    [AttributeUsage(AttributeTargets.Class)]
    public class BackgroundJobNameAttribute : Attribute
    {
        public BackgroundJobNameAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public class AbpBackgroundJobsAbstractionsModule : AbpModule
    {
    }
}

namespace Volo.Abp.Specifications
{
    public interface ISpecification<T>
    {
        bool IsSatisfiedBy(T obj);

        Expression<Func<T, bool>> ToExpression();
    }

    public abstract class Specification<T> : ISpecification<T>
    {
        public virtual bool IsSatisfiedBy(T obj) => ToExpression().Compile()(obj);

        public abstract Expression<Func<T, bool>> ToExpression();
    }

    public static class ExpressionFuncExtender
    {
        public static Expression<Func<T, bool>> And<T>(this Expression<Func<T, bool>> first, Expression<Func<T, bool>> second)
        {
            var parameter = first.Parameters[0];
            var secondBody = new ParameterReplacer(second.Parameters[0], parameter).Visit(second.Body);
            return Expression.Lambda<Func<T, bool>>(Expression.AndAlso(first.Body, secondBody), parameter);
        }

        private class ParameterReplacer : ExpressionVisitor
        {
            private readonly ParameterExpression _from;
            private readonly ParameterExpression _to;

            public ParameterReplacer(ParameterExpression from, ParameterExpression to)
            {
                _from = from;
                _to = to;
            }

            protected override Expression VisitParameter(ParameterExpression node) => node == _from ? _to : node;
        }
    }

    public class AbpSpecificationsModule : AbpModule
    {
    }
}
