/*
 * Models one latitude of a risk assessment as its own aggregate root. It refers to its assessment
 * only through RiskAssessmentId and owns an ordered list of RiskLatitudeScope values. Scopes are
 * added through AddScope, which ignores a scope matching an existing one on Scope value and
 * LatitudeName.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Volo.Abp;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace Jalrinix.DeviceManagement.RiskAssessments;

public class RiskLatitude : FullAuditedAggregateRoot<Guid>, IMultiTenant
{
    /// <summary>
    /// The list is initialized here too, so an instance created by the ORM never starts with a null
    /// list before scopes are loaded.
    /// </summary>
    private RiskLatitude()
    {
        // ReSharper disable once VirtualMemberCallInConstructor
        RiskLatitudeScopes = [];
    }

    public RiskLatitude(Guid id, string name, string fullName, Guid riskassessmentId
        , string description = null, Guid? tenantId = null) : base(id)
    {
        // Both checks throw ArgumentNullException on null. Empty strings are accepted.
        Check.NotNull(name, nameof(name));
        Check.NotNull(fullName, nameof(fullName));

        Name = name;
        FullName = fullName;
        Description = description;
        TenantId = tenantId;
        RiskAssessmentId = riskassessmentId;
        // ReSharper disable once VirtualMemberCallInConstructor
        RiskLatitudeScopes = [];
    }

    /// <summary>
    /// Renaming does not touch the LatitudeName copied into existing scopes, and it leaves
    /// RiskAssessmentId and the scopes unchanged.
    /// </summary>
    public virtual RiskLatitude Update(string name, string fullName, string description = null)
    {
        Check.NotNull(name, nameof(name));
        Check.NotNull(fullName, nameof(fullName));

        Name = name;
        FullName = fullName;
        Description = description;

        return this;
    }

    /// <summary>
    /// 评估维度名称
    /// </summary>   
    public virtual string Name { get; private set; }

    /// <summary>
    /// 评估维度描述
    /// </summary>   
    public virtual string FullName { get; private set; }

    public virtual string Description { get; private set; }

    /// <summary>
    /// 风险评估1对多
    /// </summary>
    public virtual Guid RiskAssessmentId { get; private set; }

    /// <summary>
    /// 评估维度的等级
    /// </summary>
    public virtual List<RiskLatitudeScope> RiskLatitudeScopes { get; private set; }
    public virtual Guid? TenantId { get; private set; }

    /// <summary>
    /// A duplicate is ignored silently, without an error. Since LatitudeName is part of the match,
    /// a scope with an equal value but a different copied name is still added.
    /// </summary>
    public virtual void AddScope(RiskLatitudeScope scope)
    {
        if (!RiskLatitudeScopes.Any(x => x.Scope == scope.Scope && x.LatitudeName == scope.LatitudeName))
        {
            RiskLatitudeScopes.Add(scope);
        }
    }
}
