// Stand-in for Jalrinix.EquipmentManagement (the maker's equipment-management module), written from its callers in src/.
using Volo.Abp.Domain;
using Volo.Abp.Modularity;

namespace Jalrinix.EquipmentManagement
{
    [DependsOn(typeof(AbpDddDomainModule))]
    public class EquipmentManagementDomainModule : AbpModule
    {
    }
}
