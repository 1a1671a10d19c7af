// Stand-in for Jalrinix.AbpExtensions.Users (the maker's users module), written from its callers in src/.
using Volo.Abp.Domain;
using Volo.Abp.Modularity;

namespace Jalrinix.AbpExtensions.Users
{
    [DependsOn(typeof(AbpDddDomainModule))]
    public class HdAbpExtensionsUsersModule : AbpModule
    {
    }
}
