using System;
using System.Threading.Tasks;

namespace Jalrinix.DeviceManagement.RiskRanks.DataSeed;

/// <summary>
/// 风险等级种子数据
/// </summary>
public interface IRiskRankDataSeeder
{
    /// <summary>
    /// 为租户写入种子数据
    /// </summary>
    Task SeedAsync(Guid? tenantId = null);
}
