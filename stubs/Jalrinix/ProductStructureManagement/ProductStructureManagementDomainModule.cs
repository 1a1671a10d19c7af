// Stand-in for Jalrinix.ProductStructureManagement (the maker's product-structure-management module), written from its callers in src/.
using Volo.Abp.Domain;
using Volo.Abp.Modularity;

namespace Jalrinix.ProductStructureManagement
{
    [DependsOn(typeof(AbpDddDomainModule))]
    public class ProductStructureManagementDomainModule : AbpModule
    {
    }
}
