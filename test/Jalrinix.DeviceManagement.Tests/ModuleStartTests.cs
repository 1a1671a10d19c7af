/*
 * Boots the module with the shared seed configuration plus a NeedAudit override and checks what
 * startup registers. One test resolves managers, providers and seeders and looks for specific seed
 * contributors and local event handlers among all registered ones. The others read the configured
 * distributed event, risk rank and risk assessment options, and the setting definitions together
 * with the values the setting provider returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Jalrinix.DeviceManagement.Auditing;
using Jalrinix.DeviceManagement.DeviceAccessories;
using Jalrinix.DeviceManagement.DeviceMainteabces;
using Jalrinix.DeviceManagement.DeviceMainteabces.Groups;
using Jalrinix.DeviceManagement.DeviceMainteabces.PlanFlowable;
using Jalrinix.DeviceManagement.DeviceMainteabces.Sops;
using Jalrinix.DeviceManagement.DeviceReviews;
using Jalrinix.DeviceManagement.FailureModes;
using Jalrinix.DeviceManagement.Products;
using Jalrinix.DeviceManagement.ProductTemplates;
using Jalrinix.DeviceManagement.RiskAssessments.DataSeed;
using Jalrinix.DeviceManagement.RiskPriorityNumber;
using Jalrinix.DeviceManagement.RiskRanks;
using Jalrinix.DeviceManagement.RiskRanks.DataSeed;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Volo.Abp.Data;
using Volo.Abp.Domain.Entities.Events;
using Volo.Abp.Domain.Entities.Events.Distributed;
using Volo.Abp.EventBus;
using Volo.Abp.Settings;
using Xunit;

namespace Jalrinix.DeviceManagement.Tests;

public class ModuleStartTests : DeviceManagementTestBase
{
    /// <summary>
    /// Copies Seeds.Config and adds the Settings:-prefixed NeedAudit value, which
    /// SettingsAreDefinedAndRead reads back as true although its definition defaults to false.
    /// </summary>
    public ModuleStartTests()
        : base(new Dictionary<string, string>(Seeds.Config) { ["Settings:DeviceMainteabce.NeedAudit"] = "true" })
    {
    }

    [Fact]
    public void ManagersProvidersSeedersAndHandlersResolve()
    {
        var services = Get<IServiceProvider>();
        foreach (var type in new[]
                 {
                     typeof(IDeviceReviewManager), typeof(IDeviceMainteabceManager), typeof(IDeviceMainteabceWorkOrderManager),
                     typeof(IDeviceMainteabceWorkOrderResultManager), typeof(IDeviceAccessoryManager), typeof(IProductManager),
                     typeof(IProductTreeManager), typeof(IProductTemplateManager), typeof(IRiskRankManager),
                     typeof(IWorkListProvider), typeof(IPlanFlowableHelper), typeof(IProductTreeCodeProvider),
                     typeof(IDeviceMainteabceCodeGenerator), typeof(FailureModeEntityTypeHelper),
                     typeof(IRiskRankDataSeeder), typeof(IRiskAssessmentDataSeeder), typeof(IDataSeeder)
                 })
        {
            // GetRequiredService throws for an unregistered type, so a missing registration fails
            // here before the null check.
            Assert.NotNull(services.GetRequiredService(type));
        }

        // Contributors and handlers are checked by membership, so other registrations of the same
        // interfaces do not fail the test.
        var contributors = services.GetServices<IDataSeedContributor>().ToList();
        Assert.Contains(contributors, c => c is RpnDefinitionDataSeedContributor);
        Assert.Contains(contributors, c => c is ProductLevelDataSeedContributor);
        Assert.Contains(services.GetServices<ILocalEventHandler<EntityCreatedEventData<Product>>>(), h => h is ProductCreatedEventHandler);
        Assert.Contains(services.GetServices<ILocalEventHandler<EntityUpdatedEventData<ProductTree>>>(), h => h is ProductTreeLocalEventHandler);
        Assert.Contains(services.GetServices<ILocalEventHandler<AuditResultEventData<DeviceMainteabceGroup>>>(),
            h => h is DeviceMainteabceGroupStateLocalEventHandler);
    }

    [Fact]
    public void OptionsAreConfigured()
    {
        var events = Get<IOptions<AbpDistributedEntityEventOptions>>().Value;
        // Work orders must publish distributed entity events automatically and map to
        // DeviceMainteabceWorkOrderEto.
        Assert.Contains(typeof(DeviceMainteabceWorkOrder), events.AutoEventSelectors);
        Assert.Equal(typeof(DeviceMainteabceWorkOrderEto), events.EtoMappings[typeof(DeviceMainteabceWorkOrder)]);

        var ranks = Get<IOptions<RiskRankOptions>>().Value.RiskRanks;
        // Three ranks in this order; the last is bounded only from below, by 300 with the > symbol
        // and no maximum.
        Assert.Equal(new[] { "低", "中", "高" }, ranks.Select(r => r.Name));
        Assert.Equal((300m, ">", null), (ranks[2].RiskRankScope.MinValue, ranks[2].RiskRankScope.MinSymbol, ranks[2].RiskRankScope.MaxValue));

        // Single also fails if more than one assessment is configured; the one present must be a
        // system assessment named RPN.
        var assessment = Get<IOptions<RiskAssessmentOptions>>().Value.RiskAssessments.Single();
        Assert.Equal(("RPN", true), (assessment.Name, assessment.IsSystem));
        // Reads the gradings of the second scope of the first latitude.
        Assert.Equal(new[] { "停机", "危及安全" }, assessment.RiskLatitudes[0].RiskLatitudeScopes[1].RiskLatitudeScopeGradings);
    }

    [Fact]
    public async Task SettingsAreDefinedAndRead()
    {
        var expected = new Dictionary<string, string>
        {
            ["DeviceMainteabce.NeedAudit"] = "false",
            ["DeviceMainteabce.UseWorkflow"] = "false",
            ["DeviceMainteabce.WorkflowTemplateId"] = "",
            ["DeviceMainteabce.WorkflowCallBackUrl"] = "",
            ["DeviceMainteabcePackage.AutoAffirm"] = "false",
            ["DeviceMainteabceWorkOrder.AutoBorrow"] = "false"
        };
        // Compares the whole set of definitions, so adding or removing a setting fails here; every
        // default is a string, empty for the workflow template id and callback url.
        Assert.Equal(expected, Get<ISettingDefinitionManager>().GetAll().ToDictionary(d => d.Name, d => d.DefaultValue));

        var settings = Get<ISettingProvider>();
        // NeedAudit comes from configuration and overrides its false default, while AutoAffirm has
        // no configured value and falls back to its default.
        Assert.Equal("true", await settings.GetOrNullAsync("DeviceMainteabce.NeedAudit"));
        Assert.Equal("false", await settings.GetOrNullAsync("DeviceMainteabcePackage.AutoAffirm"));
    }
}
