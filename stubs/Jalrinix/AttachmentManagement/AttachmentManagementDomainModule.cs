// Stand-in for Jalrinix.AttachmentManagement (the maker's attachment module), written from its callers in src/.
using Volo.Abp.Domain;
using Volo.Abp.Modularity;

namespace Jalrinix.AttachmentManagement
{
    [DependsOn(typeof(AbpDddDomainModule))]
    public class AttachmentManagementDomainModule : AbpModule
    {
    }
}
