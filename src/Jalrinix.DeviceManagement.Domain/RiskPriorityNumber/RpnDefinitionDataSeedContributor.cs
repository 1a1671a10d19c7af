/*
 * Seeds, for the tenant in the seed context, a risk assessment named "RPN" with the formula
 * "P*S*D" and one latitude for each of the letters S, P and D. Each record is looked up by name
 * first and inserted only when missing, so running the seed again adds no duplicates. The
 * assessment must exist before the latitudes, because each latitude is looked up and created under
 * the assessment's Id.
 */
using Jalrinix.DeviceManagement.RiskAssessments;
using System;
using System.Threading.Tasks;
using Volo.Abp.Data;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Guids;
using Volo.Abp.MultiTenancy;
using Volo.Abp.Uow;

namespace Jalrinix.DeviceManagement.RiskPriorityNumber
{
    public class RpnDefinitionDataSeedContributor : IDataSeedContributor, ITransientDependency
    {
        /// <summary>
        /// Set as a property rather than through the constructor. `SeedAsync` calls it without a
        /// null check, so it must be set before seeding.
        /// </summary>
        public ICurrentTenant currentTenant { get; set; }
        public IGuidGenerator GuidGenerator { get; set; }
        private readonly IRiskAssessmentRepository _riskAssessmentRepository;
        private readonly IRiskLatitudeRepository _riskLatitudeRepository;

        public RpnDefinitionDataSeedContributor(
            IRiskAssessmentRepository riskAssessmentRepository,
            IRiskLatitudeRepository riskLatitudeRepository)
        {
            _riskAssessmentRepository = riskAssessmentRepository;
            _riskLatitudeRepository = riskLatitudeRepository;
        }
        /// <summary>
        /// Runs the lookups and inserts inside one ABP unit of work.
        /// </summary>
        [UnitOfWork]
        public async Task SeedAsync(DataSeedContext context)
        {
            /* 从全局租户切换数据工作单元到当前租户 */
            using (currentTenant.Change(context.TenantId))
            {
                var riskAssessment = await _riskAssessmentRepository.FindByNameAsync("RPN");
                if (riskAssessment == null)
                {
                    // The entity returned by `InsertAsync` is kept, so `riskAssessment.Id` is
                    // available for the latitude lookups below, whether the assessment was found
                    // or newly created.
                    riskAssessment = await _riskAssessmentRepository.InsertAsync(new RiskAssessment(GuidGenerator.Create()
                        , "RPN"
                        , "RPN"
                        , "P*S*D"
                        , "Rpn模式 定义"
                        , true, context.TenantId));
                }
                // The name lookup is scoped to this assessment, so an "S" latitude that belongs to
                // another assessment does not count as present.
                var rpnS = await _riskLatitudeRepository.FindByNameAsync("S", riskAssessment.Id);
                if (rpnS == null)
                {
                    // The tenant id is also passed into the entity, alongside the tenant switch
                    // above.
                    rpnS = new RiskLatitude(GuidGenerator.Create(), "S", "严重度", riskAssessment.Id, "严重度", context.TenantId);
                    await _riskLatitudeRepository.InsertAsync(rpnS);
                }
                var rpnP = await _riskLatitudeRepository.FindByNameAsync("P", riskAssessment.Id);
                if (rpnP == null)
                {
                    rpnP = new RiskLatitude(GuidGenerator.Create(), "P", "发生的频度", riskAssessment.Id, "发生的频度", context.TenantId);
                    await _riskLatitudeRepository.InsertAsync(rpnP);
                }
                var rpnD = await _riskLatitudeRepository.FindByNameAsync("D", riskAssessment.Id);
                if (rpnD == null)
                {
                    rpnD = new RiskLatitude(GuidGenerator.Create(), "D", "不可探测度", riskAssessment.Id, "不可探测度", context.TenantId);
                    await _riskLatitudeRepository.InsertAsync(rpnD);
                }
            }
        }
    }
}
