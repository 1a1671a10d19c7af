// Stand-in for Jalrinix.Todo (the maker's to-do module), written from its callers in src/.
using Volo.Abp.Domain;
using Volo.Abp.Modularity;

namespace Jalrinix.Todo
{
    [DependsOn(typeof(AbpDddDomainModule))]
    public class TodoDomainModule : AbpModule
    {
    }
}
