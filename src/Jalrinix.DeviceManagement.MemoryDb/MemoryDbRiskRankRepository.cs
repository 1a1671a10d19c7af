/*
 * In-memory risk rank repository that maps a score to the first rank whose scope contains it.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Jalrinix.DeviceManagement.RiskRanks;
using Volo.Abp.Domain.Repositories.MemoryDb;

namespace Jalrinix.DeviceManagement.MemoryDb
{
    public class MemoryDbRiskRankRepository : MemoryDbRepository<RiskRank, Guid>, IRiskRankRepository
    {
        /// <summary>
        /// 分值所在范围的风险等级：MinValue/MinSymbol（">" 或 ">="）与 MaxValue/MaxSymbol（"<" 或 "<="），空值表示该端不限
        /// </summary>
        public async Task<RiskRank> FindByScopeAsync(decimal score)
        {
            // Ranks without a scope are skipped. Overlapping scopes resolve to the first row in
            // store order, and no match gives null.
            return (await GetListAsync()).FirstOrDefault(x => x.RiskRankScope != null && Holds(x.RiskRankScope, score));
        }

        private static bool Holds(RiskRankScope scope, decimal score)
        {
            // Any symbol other than the strict one, null included, is treated as inclusive. For
            // example, min 60 with ">" and max 80 with "<=" accept 80 and reject 60.
            return (!scope.MinValue.HasValue || (scope.MinSymbol == ">" ? score > scope.MinValue : score >= scope.MinValue))
                   && (!scope.MaxValue.HasValue || (scope.MaxSymbol == "<" ? score < scope.MaxValue : score <= scope.MaxValue));
        }
    }
}
