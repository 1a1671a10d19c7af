/*
 * A grading description attached to a risk latitude scope, identified by the pair of scope id and
 * description instead of a key of its own.
 */
using System;
using Volo.Abp;
using Volo.Abp.Domain.Entities;

namespace Jalrinix.DeviceManagement.RiskAssessments;

public class RiskLatitudeScopeGrading : Entity
{
    /// <summary>
    /// This composite key makes two gradings with the same scope and text the same entity.
    /// </summary>
    public override object[] GetKeys()
    {
        return [LatitudeScopeId, Description];
    }
    private RiskLatitudeScopeGrading()
    {
    }

    public RiskLatitudeScopeGrading(Guid latitudeScopeId, string description)
    {
        LatitudeScopeId = latitudeScopeId;
        Check.NotNull(description, nameof(description));
        Description = description;
    }

    public virtual Guid LatitudeScopeId { get; set; }
    public virtual string Description { get; set; }
    /// <summary>
    /// Changing Description changes part of the entity's key.
    /// </summary>
    public virtual RiskLatitudeScopeGrading SetDescription(string value)
    {
        Description = value;
        return this;
    }
}
