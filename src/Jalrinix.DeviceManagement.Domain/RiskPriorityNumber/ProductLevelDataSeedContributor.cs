/*
 * Seeds seven fixed product level names for the tenant given in the seed context. Inside a unit of
 * work, with the current tenant switched to context.TenantId, it looks up each name and inserts a
 * new ProductLevel only when none is found. Running the seeder again therefore adds nothing for
 * names that already exist.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Jalrinix.DeviceManagement.Products;
using Microsoft.EntityFrameworkCore;
using Volo.Abp.Data;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Guids;
using Volo.Abp.MultiTenancy;
using Volo.Abp.Uow;

namespace Jalrinix.DeviceManagement.RiskPriorityNumber;

public class ProductLevelDataSeedContributor : IDataSeedContributor, ITransientDependency
{
    private readonly IProductLevelRepository _productLevelRepository;


    protected IDataFilter<IMultiTenant> MultiTenantDataFilter { get; }
    public ICurrentTenant CurrentTenant { get; set; }
    public IGuidGenerator GuidGenerator { get; set; }

    public ProductLevelDataSeedContributor(IDataFilter<IMultiTenant> dataFilter,
        IProductLevelRepository productLevelRepository)
    {
        MultiTenantDataFilter = dataFilter;
        _productLevelRepository = productLevelRepository;
    }

    [UnitOfWork]
    public async Task SeedAsync(DataSeedContext context)
    {
        using (CurrentTenant.Change(context.TenantId))
        {
            var names = new string[] { "系统", "分系统", "子系统", "单机", "设备", "LRU", "SRU" };
            foreach (var name in names)
            {
                // Each name costs one query. Every insert is saved immediately through autoSave,
                // so a level added here is already stored before the next name is looked up.
                var productLevel = await (await _productLevelRepository.GetQueryableAsync()).Where(t => t.Name == name)
                    .FirstOrDefaultAsync();
                if (productLevel == null)
                {
                    productLevel = new ProductLevel(GuidGenerator.Create(), name, tenantId: context.TenantId);
                    await _productLevelRepository.InsertAsync(productLevel, true);
                }
            }
        }
    }
}
