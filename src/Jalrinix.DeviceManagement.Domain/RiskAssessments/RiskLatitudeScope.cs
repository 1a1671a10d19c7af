/*
 * One value range (Scope) of a risk latitude, carrying a copy of the latitude's Id and Name and a
 * collection of grading descriptions. Gradings are keyed by this scope's Id and their text.
 * AddGrading and RemoveGrading keep at most one grading per description, while SetGrading replaces
 * the whole collection without any checks.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Volo.Abp;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;

namespace Jalrinix.DeviceManagement.RiskAssessments;

public class RiskLatitudeScope : Entity<Guid>, IMultiTenant
{
    /// <summary>
    /// The collection is created here as well, so instances built by the ORM never hold a null
    /// collection.
    /// </summary>
    private RiskLatitudeScope()
    {
        RiskLatitudeScopeGradings = new Collection<RiskLatitudeScopeGrading>();
    }

    /// <summary>
    /// latitudeId and latitudeName are not checked; they are stored as passed.
    /// </summary>
    public RiskLatitudeScope(Guid id, decimal scope, Guid latitudeId, string latitudeName, string description = null
        , Guid? tenantId = null) : base(id)
    {
        Scope = scope;
        LatitudeId = latitudeId;
        LatitudeName = latitudeName;
        Description = description;
        TenantId = tenantId;
        RiskLatitudeScopeGradings = new Collection<RiskLatitudeScopeGrading>();
    }

    /// <summary>
    /// Changes only the value and description. Gradings and the latitude link stay as they were.
    /// </summary>
    public virtual RiskLatitudeScope Update(decimal scope, string description = null)
    {
        Scope = scope;
        Description = description;

        return this;
    }

    /// <summary>
    /// 范围描述
    /// </summary>   
    public virtual string Description { get; private set; }

    /// <summary>
    /// 关联RiskLatitude评估维度的Id
    /// </summary>
    public virtual Guid LatitudeId { get; private set; }

    /// <summary>
    /// 评估维度的名称
    /// </summary>
    public virtual string LatitudeName { get; private set; }

    /// <summary>
    /// 范围值
    /// </summary>
    public virtual decimal Scope { get; private set; }

    public virtual ICollection<RiskLatitudeScopeGrading> RiskLatitudeScopeGradings { get; private set; }
    public virtual Guid? TenantId { get; private set; }

    public virtual RiskLatitudeScope SetRiskLatitudeName(string value)
    {
        LatitudeName = value;
        return this;
    }

    /// <summary>
    /// Replaces the collection wholesale. It checks neither duplicates nor whether each grading's
    /// LatitudeScopeId equals this Id.
    /// </summary>
    public virtual RiskLatitudeScope SetGrading(List<RiskLatitudeScopeGrading> gradings)
    {
        RiskLatitudeScopeGradings = gradings;
        return this;
    }

    /// <summary>
    /// The comparison is on exact, case-sensitive text. A new grading is tied to this scope's Id,
    /// so it needs to be called after the Id is set.
    /// </summary>
    public virtual RiskLatitudeScope AddGrading(string description)
    {
        if (!RiskLatitudeScopeGradings.Any(x => x.Description == description))
        {
            RiskLatitudeScopeGradings.Add(new RiskLatitudeScopeGrading(Id, description));
        }
        return this;
    }

    public virtual RiskLatitudeScope RemoveGrading(string description)
    {
        // Removes only gradings of this scope with that exact text. If none match, nothing
        // changes.
        RiskLatitudeScopeGradings.RemoveAll(t => t.LatitudeScopeId == Id && t.Description == description);
        return this;
    }
}
