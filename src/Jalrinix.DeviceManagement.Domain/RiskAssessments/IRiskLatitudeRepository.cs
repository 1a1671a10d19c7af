using System;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;

namespace Jalrinix.DeviceManagement.RiskAssessments;

/// <summary>
/// 风险评估维度仓储
/// </summary>
public interface IRiskLatitudeRepository : IRepository<RiskLatitude, Guid>
{
    /// <summary>
    /// 按名称查找某风险评估的维度，不存在时返回 null
    /// </summary>
    Task<RiskLatitude> FindByNameAsync(string name, Guid riskAssessmentId);
}
