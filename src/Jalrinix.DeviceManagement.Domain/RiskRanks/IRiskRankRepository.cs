using System;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;

namespace Jalrinix.DeviceManagement.RiskRanks;

/// <summary>
/// 风险等级仓储
/// </summary>
public interface IRiskRankRepository : IRepository<RiskRank, Guid>
{
    /// <summary>
    /// 查找分值所在范围的风险等级，不存在时返回 null
    /// </summary>
    Task<RiskRank> FindByScopeAsync(decimal score);
}
