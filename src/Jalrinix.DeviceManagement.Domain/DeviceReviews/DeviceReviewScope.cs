/*
 * Child entity storing one user's score for a review result, with the user name and the risk name
 * and color copied in. Every field is set once in the constructor and has a private setter.
 */
using System;
using JetBrains.Annotations;
using Volo.Abp;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Entities.Auditing;

namespace Jalrinix.DeviceManagement.DeviceReviews;

public class DeviceReviewScope : Entity
{
    private DeviceReviewScope()
    {
    }

    public DeviceReviewScope(Guid userId, Guid resultId, string userName, decimal scope, string riskName,
        string riskColor)
    {
        UserId = userId;
        ResultId = resultId;
        UserName = userName;
        Scope = scope;
        RiskName = riskName;
        RiskColor = riskColor;
    }

    public virtual Guid UserId { get; private set; }

    public virtual Guid ResultId { get; private set; }

    public virtual string UserName { get; private set; }

    public virtual decimal Scope { get; private set; }

    public virtual string RiskName { get; private set; }

    public virtual string RiskColor { get; private set; }

    public override object[] GetKeys()
    {
        // Composite key (UserId, ResultId), so there is one score per user per result.
        return new object[] {UserId, ResultId};
    }
}
