using System.Collections.Generic;
using System.Threading.Tasks;

namespace Jalrinix.DeviceManagement.RiskRanks;

/// <summary>
/// 风险等级领域服务
/// </summary>
public interface IRiskRankManager
{
    /// <summary>
    /// 按分值查找风险等级
    /// </summary>
    Task<RiskRank> FindByScopeAsync(decimal scope);

    /// <summary>
    /// 按多个分值的平均值查找风险等级
    /// </summary>
    Task<RiskRank> FindByScopesAsync(IEnumerable<decimal> scopes);
}
