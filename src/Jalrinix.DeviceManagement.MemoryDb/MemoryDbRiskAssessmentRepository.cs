/*
 * In-memory risk assessment repository; FindByNameAsync returns the one assessment with exactly
 * that name, null if none, and throws if several share it.
 */
using System;
using System.Threading.Tasks;
using Jalrinix.DeviceManagement.RiskAssessments;
using Volo.Abp.Domain.Repositories.MemoryDb;

namespace Jalrinix.DeviceManagement.MemoryDb
{
    public class MemoryDbRiskAssessmentRepository : MemoryDbRepository<RiskAssessment, Guid>, IRiskAssessmentRepository
    {
        public Task<RiskAssessment> FindByNameAsync(string name) => FindAsync(x => x.Name == name);
    }
}
