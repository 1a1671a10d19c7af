using System;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;

namespace Jalrinix.DeviceManagement.RiskAssessments;

/// <summary>
/// 风险评估仓储
/// </summary>
public interface IRiskAssessmentRepository : IRepository<RiskAssessment, Guid>
{
    /// <summary>
    /// 按编码查找，不存在时返回 null
    /// </summary>
    Task<RiskAssessment> FindByNameAsync(string name);
}
