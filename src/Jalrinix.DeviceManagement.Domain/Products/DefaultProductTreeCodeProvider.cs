/*
 * Produces product-tree codes as fresh GUIDs from the injected GuidGenerator, written in the "N"
 * format of 32 hexadecimal digits without hyphens. NextAsync switches the current tenant to
 * tenantId for the duration of the call and returns the code as an already completed task.
 */
using System;
using System.Threading.Tasks;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Guids;
using Volo.Abp.MultiTenancy;

namespace Jalrinix.DeviceManagement.Products;

public class DefaultProductTreeCodeProvider : IProductTreeCodeProvider, ITransientDependency
{
    private readonly IProductTreeRepository _productTrees;
    public IGuidGenerator GuidGenerator { get; set; }
    protected ICurrentTenant CurrentTenant { get; }

    public DefaultProductTreeCodeProvider(IProductTreeRepository productTrees, ICurrentTenant currentTenant)
    {
        _productTrees = productTrees;
        CurrentTenant = currentTenant;
    }

    public async Task<string> NextAsync(Guid? tenantId = null)
    {
        using (CurrentTenant.Change(tenantId))
        {
            return await Task.FromResult(GuidGenerator.Create().ToString("N"));
        }
    }
}
