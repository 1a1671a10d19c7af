// Stand-in for ABP's modularity and dependency injection (Volo.Abp.Modularity, Volo.Abp.DependencyInjection):
// an application factory that walks the [DependsOn] graph, registers each module assembly's
// ITransientDependency / ISingletonDependency classes as themselves and their interfaces, calls each
// module's ConfigureServices and fills public settable properties of the services from the container.
// As in ABP, the application's service provider is there only once Initialize has been called.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Modularity;

namespace Volo.Abp.DependencyInjection
{
    public interface ITransientDependency
    {
    }

    public interface ISingletonDependency
    {
    }

    public interface IAbpLazyServiceProvider
    {
        T LazyGetRequiredService<T>();
    }

    public class AbpLazyServiceProvider : IAbpLazyServiceProvider, ITransientDependency
    {
        private readonly IServiceProvider _serviceProvider;

        public AbpLazyServiceProvider(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        /// <summary>
        /// Resolves again on each call, unlike ABP, which caches each service the lazy provider
        /// resolves.
        /// </summary>
        public T LazyGetRequiredService<T>() => _serviceProvider.GetRequiredService<T>();
    }
}

namespace Volo.Abp.Modularity
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class DependsOnAttribute : Attribute
    {
        public DependsOnAttribute(params Type[] dependedTypes)
        {
            DependedTypes = dependedTypes ?? Type.EmptyTypes;
        }

        public Type[] DependedTypes { get; }
    }

    public class ServiceConfigurationContext
    {
        public ServiceConfigurationContext(IServiceCollection services)
        {
            Services = services;
        }

        public IServiceCollection Services { get; }
    }

    public abstract class AbpModule
    {
        /// <summary>
        /// Null until ConfigureServices and never cleared afterwards; ABP throws its own exception
        /// when this is used outside the configure methods.
        /// </summary>
        protected internal ServiceConfigurationContext ServiceConfigurationContext { get; internal set; }

        public virtual void ConfigureServices(ServiceConfigurationContext context)
        {
        }

        protected void Configure<TOptions>(Action<TOptions> configureOptions) where TOptions : class
            => ServiceConfigurationContext.Services.Configure(configureOptions);

        protected void Configure<TOptions>(IConfiguration configuration) where TOptions : class
            => ServiceConfigurationContext.Services.Configure<TOptions>(configuration);
    }
}

namespace Volo.Abp
{
    public interface IAbpApplication : IDisposable
    {
        IServiceProvider ServiceProvider { get; }

        void Initialize();
    }

    public static class AbpApplicationFactory
    {
        public static IAbpApplication Create<TStartupModule>(IConfiguration configuration = null)
            where TStartupModule : AbpModule
        {
            var services = new ServiceCollection();
            services.AddSingleton(configuration ?? new ConfigurationBuilder().Build());
            services.AddOptions();

            var modules = new List<AbpModule>();
            AddModule(typeof(TStartupModule), modules, new HashSet<Type>());
            var assemblies = new HashSet<Assembly>();
            foreach (var module in modules)
            {
                if (assemblies.Add(module.GetType().Assembly))
                {
                    AddAssembly(services, module.GetType().Assembly);
                }
                module.ServiceConfigurationContext = new ServiceConfigurationContext(services);
                module.ConfigureServices(module.ServiceConfigurationContext);
            }
            return new AbpApplication(services);
        }

        private static void AddModule(Type moduleType, List<AbpModule> modules, HashSet<Type> visited)
        {
            if (!visited.Add(moduleType))
            {
                return;
            }
            foreach (var dependsOn in moduleType.GetCustomAttributes<DependsOnAttribute>(true))
            {
                foreach (var dependedType in dependsOn.DependedTypes)
                {
                    AddModule(dependedType, modules, visited);
                }
            }
            modules.Add((AbpModule)Activator.CreateInstance(moduleType));
        }

        private static void AddAssembly(IServiceCollection services, Assembly assembly)
        {
            foreach (var type in assembly.GetTypes().Where(t => t.IsClass && !t.IsAbstract && !t.IsGenericTypeDefinition))
            {
                ServiceLifetime lifetime;
                if (typeof(ISingletonDependency).IsAssignableFrom(type))
                {
                    lifetime = ServiceLifetime.Singleton;
                }
                else if (typeof(ITransientDependency).IsAssignableFrom(type))
                {
                    lifetime = ServiceLifetime.Transient;
                }
                else
                {
                    continue;
                }

                services.Add(new ServiceDescriptor(type, provider => CreateService(provider, type), lifetime));
                // Exposes every interface outside System namespaces; ABP by default exposes only
                // the class and interfaces whose name, without the leading I, ends the class name.
                foreach (var serviceType in type.GetInterfaces().Where(i => !i.Namespace.StartsWith("System")
                             && i != typeof(ITransientDependency) && i != typeof(ISingletonDependency)))
                {
                    services.AddTransient(serviceType, provider => provider.GetRequiredService(type));
                }
            }
        }

        private static object CreateService(IServiceProvider provider, Type type)
        {
            var service = ActivatorUtilities.CreateInstance(provider, type);
            foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.SetMethod?.IsPublic != true || property.GetIndexParameters().Length > 0
                    || property.PropertyType.IsValueType || property.PropertyType == typeof(string)
                    || property.GetValue(service) != null)
                {
                    continue;
                }
                var value = provider.GetService(property.PropertyType);
                if (value != null)
                {
                    property.SetValue(service, value);
                }
            }
            return service;
        }

        private class AbpApplication : IAbpApplication
        {
            private readonly IServiceCollection _services;
            private ServiceProvider _serviceProvider;

            public AbpApplication(IServiceCollection services)
            {
                _services = services;
            }

            public IServiceProvider ServiceProvider => _serviceProvider;

            public void Initialize() => _serviceProvider = _services.BuildServiceProvider();

            public void Dispose() => _serviceProvider?.Dispose();
        }
    }
}

namespace Microsoft.Extensions.DependencyInjection
{
    public static class AbpServiceCollectionConfigurationExtensions
    {
        public static IConfiguration GetConfiguration(this IServiceCollection services)
            => (IConfiguration)services.Last(d => d.ServiceType == typeof(IConfiguration)).ImplementationInstance;
    }
}
