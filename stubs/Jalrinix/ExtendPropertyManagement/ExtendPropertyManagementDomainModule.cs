// Stand-in for Jalrinix.ExtendPropertyManagement (the maker's extend-property-management module), written from its callers in src/.
using Volo.Abp.Domain;
using Volo.Abp.Modularity;

namespace Jalrinix.ExtendPropertyManagement
{
    [DependsOn(typeof(AbpDddDomainModule))]
    public class ExtendPropertyManagementDomainModule : AbpModule
    {
    }
}
