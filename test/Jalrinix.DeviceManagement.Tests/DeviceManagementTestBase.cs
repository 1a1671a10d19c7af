using System;
using System.Collections.Generic;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp;

namespace Jalrinix.DeviceManagement.Tests;

/// <summary>
/// Boots DeviceManagementDomainModule the way its host does (the ABP stand-in's application factory with the
/// in-memory repositories), with the given configuration.
/// </summary>
public abstract class DeviceManagementTestBase : IDisposable
{
    private readonly IAbpApplication _application;

    /// <summary>
    /// A null configuration becomes an empty one, so every setting falls back to its defined
    /// default.
    /// </summary>
    protected DeviceManagementTestBase(IDictionary<string, string> configuration = null)
    {
        _application = AbpApplicationFactory.Create<DeviceManagementDomainModule>(
            new ConfigurationBuilder().AddInMemoryCollection(configuration ?? new Dictionary<string, string>()).Build());
        _application.Initialize();
    }

    /// <summary>
    /// GetRequiredService throws for an unregistered type, which the resolve checks in
    /// ModuleStartTests rely on.
    /// </summary>
    protected T Get<T>() => _application.ServiceProvider.GetRequiredService<T>();

    /// <summary>
    /// xUnit disposes each test instance, shutting down its application.
    /// </summary>
    public void Dispose() => _application.Dispose();
}
