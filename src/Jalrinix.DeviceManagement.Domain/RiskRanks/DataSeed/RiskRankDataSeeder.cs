/*
 * Seeds risk ranks for one tenant from the RiskRankOptions bound in configuration. Inside one unit
 * of work, SeedAsync creates a rank, with exactly one scope setting, only for descriptor names not
 * already stored for that tenant. Existing ranks are never updated.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using JetBrains.Annotations;
using Microsoft.Extensions.Options;
using Volo.Abp;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Guids;
using Volo.Abp.MultiTenancy;
using Volo.Abp.Uow;

namespace Jalrinix.DeviceManagement.RiskRanks.DataSeed;

public class RiskRankDataSeeder : IRiskRankDataSeeder, ITransientDependency
{
    private readonly IRiskRankRepository _riskRankRepository;

    public RiskRankDataSeeder(
        IOptions<RiskRankOptions> options
        , IRiskRankRepository riskRankRepository
    )
    {
        Options = options.Value;
        _riskRankRepository = riskRankRepository;
    }
    /// <summary>
    /// Both properties are filled by property injection and must be set before SeedAsync runs.
    /// </summary>
    public ICurrentTenant CurrentTenant { get; set; }
    public IGuidGenerator GuidGenerator { get; set; }


    protected RiskRankOptions Options { get; }


    [UnitOfWork]
    public virtual async Task SeedAsync(
        [CanBeNull] Guid? tenantId = null)
    {
        using (CurrentTenant.Change(tenantId))
        {
            foreach (var riskRankDes in Options.RiskRanks)
            {
                // The match is on Name only. Because each insert is saved at once, a repeated Name
                // later in the list is skipped.
                var riskRank = await _riskRankRepository.FindAsync(x => x.Name == riskRankDes.Name);

                if (riskRank == null)
                {
                    // Only name, color and tenant come from configuration. Acceptability, measure,
                    // maintenance levels and evaluation stay null.
                    riskRank = new RiskRank(GuidGenerator.Create(), riskRankDes.Name, riskRankDes.Color, tenantId: tenantId);
                    // Every descriptor needs a RiskRankScope entry, because its bounds are read
                    // without a null check. Null Min or Max values pass through unchanged.
                    riskRank.AddScopeSetting(GuidGenerator.Create(), riskRankDes.RiskRankScope.MinValue,
                        riskRankDes.RiskRankScope.MinSymbol,
                        riskRankDes.RiskRankScope.MaxValue,
                        riskRankDes.RiskRankScope.MaxSymbol);

                    await _riskRankRepository.InsertAsync(riskRank, true);
                }
            }
        }
    }
}

public class RiskRankDescriptor
{
    public string Name { get; set; }
    public string Color { get; set; }
    public RiskRankScopeDescriptor RiskRankScope { get; set; }
}

public class RiskRankOptions
{
    public RiskRankOptions()
    {
        RiskRanks = [];
    }

    public List<RiskRankDescriptor> RiskRanks { get; set; }
}

/// <summary>
/// Configuration shape of a rank's range. Either bound may be left out, which makes it null.
/// </summary>
public class RiskRankScopeDescriptor
{
    public decimal? MinValue { get; set; }
    public string MinSymbol { get; set; }
    public decimal? MaxValue { get; set; }
    public string MaxSymbol { get; set; }
}
