// Stand-in for Jalrinix.AssetManagement (the maker's asset-management module), written from its callers in src/.
using Volo.Abp.Domain;
using Volo.Abp.Modularity;

namespace Jalrinix.AssetManagement
{
    [DependsOn(typeof(AbpDddDomainModule))]
    public class AssetManagementDomainModule : AbpModule
    {
    }
}
