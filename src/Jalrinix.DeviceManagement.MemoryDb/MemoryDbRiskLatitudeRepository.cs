/*
 * In-memory risk latitude repository looked up by name within one risk assessment; the same name
 * under another assessment does not match, and two matches throw.
 */
using System;
using System.Threading.Tasks;
using Jalrinix.DeviceManagement.RiskAssessments;
using Volo.Abp.Domain.Repositories.MemoryDb;

namespace Jalrinix.DeviceManagement.MemoryDb
{
    public class MemoryDbRiskLatitudeRepository : MemoryDbRepository<RiskLatitude, Guid>, IRiskLatitudeRepository
    {
        public Task<RiskLatitude> FindByNameAsync(string name, Guid riskAssessmentId)
            => FindAsync(x => x.Name == name && x.RiskAssessmentId == riskAssessmentId);
    }
}
