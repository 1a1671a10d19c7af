/*
 * Produces the next product tree code by asking the code provider, scoped to the current tenant.
 */
using System.Threading.Tasks;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Services;

namespace Jalrinix.DeviceManagement.Products
{
    /// <summary>
    /// 产品树服务类
    /// </summary>
    public class ProductTreeManager : DomainService, IProductTreeManager
    {
        private readonly IProductTreeCodeProvider _productTreeCodeProvider;

        public ProductTreeManager(IProductTreeCodeProvider productTreeCodeProvider)
        {
            _productTreeCodeProvider = productTreeCodeProvider;
        }

        public async Task<string> GenerateCodeAsync()
        {
            // CurrentTenant.Id is null outside a tenant, and that null is passed on as it is.
            return await _productTreeCodeProvider.NextAsync(CurrentTenant.Id);
        }
    }
}
