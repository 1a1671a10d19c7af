using System;
using System.Threading.Tasks;

namespace Jalrinix.DeviceManagement.RiskAssessments.DataSeed;

/// <summary>
/// 风险评估种子数据
/// </summary>
public interface IRiskAssessmentDataSeeder
{
    /// <summary>
    /// 为租户写入种子数据
    /// </summary>
    Task SeedAsync(Guid? tenantId = null);
}
