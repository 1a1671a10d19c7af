/*
 * Declares the modules this domain layer depends on and, at startup, sets up distributed entity
 * events for DeviceMainteabceWorkOrder and binds the two seed option types to configuration. The
 * seeders for risk assessments and risk ranks read their descriptor lists from these bound
 * options, so what they seed is decided entirely by configuration.
 */
using Jalrinix.AbpExtensions.Users;
using Jalrinix.AssetManagement;
using Jalrinix.AttachmentManagement;
using Jalrinix.DeviceManagement.DeviceMainteabces;
using Jalrinix.DeviceManagement.RiskAssessments.DataSeed;
using Jalrinix.DeviceManagement.RiskRanks.DataSeed;
using Jalrinix.EquipmentManagement;
using Jalrinix.ExtendPropertyManagement;
using Jalrinix.ProductStructureManagement;
using Jalrinix.Todo;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.BackgroundJobs;
using Volo.Abp.Domain;
using Volo.Abp.Domain.Entities.Events.Distributed;
using Volo.Abp.Modularity;
using Volo.Abp.Specifications;

namespace Jalrinix.DeviceManagement;

[DependsOn(
    typeof(AbpDddDomainModule),
    typeof(DeviceManagementDomainSharedModule),
    typeof(Volo.Abp.SettingManagement.AbpSettingManagementDomainModule),
    typeof(AbpSpecificationsModule),
    typeof(ExtendPropertyManagementDomainModule),
    typeof(AttachmentManagementDomainModule),
    typeof(HdAbpExtensionsUsersModule),
    typeof(AbpBackgroundJobsAbstractionsModule),
    typeof(TodoDomainModule),
    typeof(AssetManagementDomainModule),
    typeof(EquipmentManagementDomainModule),
    typeof(ProductStructureManagementDomainModule)
    )]
public class DeviceManagementDomainModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        base.ConfigureServices(context);

        Configure<AbpDistributedEntityEventOptions>(options =>
        {
            // Creating, updating or deleting a DeviceMainteabceWorkOrder then publishes a
            // distributed entity event on its own, without code raising it.
            options.AutoEventSelectors.Add<DeviceMainteabceWorkOrder>();
            // Those events carry a DeviceMainteabceWorkOrderEto, produced from the entity through
            // ABP's object mapping, rather than the entity itself.
            options.EtoMappings.Add<DeviceMainteabceWorkOrder, DeviceMainteabceWorkOrderEto>();
        });

        var configuration = context.Services.GetConfiguration();
        // Descriptors bind by property name from this section. If the section is absent, the
        // options keep the empty list from their constructor, and seeding inserts nothing.
        Configure<RiskAssessmentOptions>(configuration.GetSection("RiskAssessmentsDataSeed"));
        Configure<RiskRankOptions>(configuration.GetSection("RiskRanksDataSeed"));
    }
}
