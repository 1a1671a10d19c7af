/*
 * Resolves the risk rank that applies to a score, either a single value or the average of several.
 * Each lookup goes through a distributed cache keyed by the score's text, with entries lasting
 * five minutes, so rank changes may take up to five minutes to show up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.Caching.Distributed;
using Volo.Abp;
using Volo.Abp.Caching;
using Volo.Abp.Domain.Services;

namespace Jalrinix.DeviceManagement.RiskRanks;

public class RiskRankManager : DomainService, IRiskRankManager
{
    private readonly IRiskRankRepository _riskRankRepository;

    public RiskRankManager(
        IDistributedCache<RiskRank> distributedCache
        , IRiskRankRepository riskRanks
        )
    {
        _riskRankRepository = riskRanks;
        DistributedCache = distributedCache;
    }

    public async Task<RiskRank> FindByScopeAsync(decimal scope)
    {
        // The key is decimal.ToString(), which is culture-dependent and keeps scale. For example,
        // 2.0m and 2.00m give keys "2.0" and "2.00", so equal scores can be cached twice.
        return await DistributedCache.GetOrAddAsync(
            key: scope.ToString(),
            factory: async () => await _riskRankRepository.FindByScopeAsync(scope),
            optionsFactory: () => new DistributedCacheEntryOptions
            {
                AbsoluteExpirationRelativeToNow = TimeSpan.FromMinutes(5)
            });
    }

    public async Task<RiskRank> FindByScopesAsync(
        IEnumerable<decimal> scopes)
    {
        // An empty sequence returns null here, because Average would throw
        // InvalidOperationException on it.
        if (!scopes.Any())
        {
            return null;
        }
        // For scores 2, 3 and 5, the average is 3.3333333333333333333333333333m, and that full
        // text becomes the cache key.
        var scope = scopes.Average();

        return await FindByScopeAsync(scope);
    }

    protected IDistributedCache<RiskRank> DistributedCache { get; }
}
