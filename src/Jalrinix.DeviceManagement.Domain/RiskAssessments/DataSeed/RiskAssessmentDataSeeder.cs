/*
 * Seeds risk assessments for one tenant from the RiskAssessmentOptions bound in configuration,
 * each with its latitudes, their scopes and the scopes' gradings. SeedAsync runs as one unit of
 * work under the given tenant. For each descriptor, it creates an assessment only when none with
 * that Name exists. An existing assessment is left as it is, and none of its latitudes are added
 * or changed. Each new latitude is fully assembled in memory with its scopes and gradings, then
 * inserted once, after its assessment has been saved.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using JetBrains.Annotations;
using Microsoft.Extensions.Options;
using Volo.Abp;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Guids;
using Volo.Abp.MultiTenancy;
using Volo.Abp.Uow;

namespace Jalrinix.DeviceManagement.RiskAssessments.DataSeed;

public class RiskAssessmentDataSeeder : IRiskAssessmentDataSeeder, ITransientDependency
{
    private readonly IRiskAssessmentRepository _riskAssessmentRepository;
    private readonly IRiskLatitudeRepository _riskLatitudeRepository;

    public RiskAssessmentDataSeeder(IOptions<RiskAssessmentOptions> options,
        IRiskAssessmentRepository riskAssessmentRepository,
        IRiskLatitudeRepository riskLatitudeRepository)
    {
        Options = options.Value;
        _riskAssessmentRepository = riskAssessmentRepository;
        _riskLatitudeRepository = riskLatitudeRepository;
    }
    /// <summary>
    /// Both properties are filled by property injection and must be set before SeedAsync runs.
    /// </summary>
    public ICurrentTenant CurrentTenant { get; set; }
    public IGuidGenerator GuidGenerator { get; set; }


    protected RiskAssessmentOptions Options { get; }


    [UnitOfWork]
    public virtual async Task SeedAsync(
        [CanBeNull] Guid? tenantId = null)
    {
        // Repository queries run with this tenant's data filter. The same tenantId is also passed
        // explicitly to every new entity.
        using (CurrentTenant.Change(tenantId))
        {
            foreach (var riskAssessmentDes in Options.RiskAssessments)
            {
                // The match is on Name only. Because each insert is saved at once, a repeated Name
                // later in the list finds the earlier entry and is skipped.
                var riskAssessment = await _riskAssessmentRepository.FindAsync(x => x.Name == riskAssessmentDes.Name);

                if (riskAssessment == null)
                {
                    riskAssessment = new RiskAssessment(GuidGenerator.Create(), riskAssessmentDes.Name,
                        riskAssessmentDes.DisplayName, riskAssessmentDes.Script, riskAssessmentDes.Description,
                        riskAssessmentDes.IsSystem, tenantId);
                    // autoSave true flushes right away, so later lookups in this loop see the new
                    // row.
                    await _riskAssessmentRepository.InsertAsync(riskAssessment, true);

                    foreach (var riskLatitudeDescriptor in riskAssessmentDes.RiskLatitudes)
                    {
                        // The RiskLatitude constructor throws ArgumentNullException when Name or
                        // FullName is null in the descriptor.
                        var riskLatitude = new RiskLatitude(GuidGenerator.Create(), riskLatitudeDescriptor.Name
                            , riskLatitudeDescriptor.FullName, riskAssessment.Id
                            , riskLatitudeDescriptor.Description,
                            tenantId
                            );
                        foreach (var riskLatitudeScopeDescriptor in riskLatitudeDescriptor.RiskLatitudeScopes)
                        {
                            // Each scope copies the latitude's Id and Name. AddScope keeps only
                            // the first scope for a given Scope value, so descriptors with scopes
                            // 1, 2, 2 yield two scopes.
                            var scope = new RiskLatitudeScope(GuidGenerator.Create()
                                , riskLatitudeScopeDescriptor.Scope
                                , riskLatitude.Id,
                                riskLatitude.Name
                                , riskLatitudeScopeDescriptor.Description,
                                tenantId
                                );
                            foreach (var description in riskLatitudeScopeDescriptor.RiskLatitudeScopeGradings)
                            {
                              // Repeated grading descriptions within one scope are dropped by
                              // AddGrading.
                              scope.AddGrading(description);
                            }
                            riskLatitude.AddScope(scope);
                        }
                        // The latitude is inserted only after every scope and grading has been
                        // attached to it.
                        await _riskLatitudeRepository.InsertAsync(riskLatitude, true);
                    }
                }
            }
        }
    }
}

/// <summary>
/// Configuration shape of one seeded assessment. Its latitudes nest scopes, and each scope holds a
/// list of grading descriptions.
/// </summary>
public class RiskAssessmentDescriptor
{
    public string Name { get; set; }
    public string DisplayName { get; set; }
    public string Script { get; set; }
    public string Description { get; set; }

    /// <summary>
    ///判断可不可以在administration修改
    /// </summary>
    public bool IsSystem { get; set; }

    public List<RiskLatitudeDescriptor> RiskLatitudes { get; set; }
}

/// <summary>
/// The constructor starts with an empty list, so the seeder can loop over it even when
/// configuration binds nothing.
/// </summary>
public class RiskAssessmentOptions
{
    public RiskAssessmentOptions()
    {
        RiskAssessments = [];
    }

    public List<RiskAssessmentDescriptor> RiskAssessments { get; set; }
}
