/*
 * Review result entity for one group, optionally tied to a device. It holds an overall score with
 * its risk rank name and color, a grading string, and per-user score entries. AddScope appends one
 * DeviceReviewScope per user, keyed back to this result's Id, while SetReviewScopes swaps the
 * whole list. GetEntityId yields a string identity built from review, result and group.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Jalrinix.AbpExtensions.Core.EntityExtensions;
using Volo.Abp;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;

namespace Jalrinix.DeviceManagement.DeviceReviews;

public class DeviceReviewResult : Entity<Guid>, IMultiTenant
{
    public static string EntityTypeName => typeof(DeviceReviewResult).FullName;

    public string GetEntityId()
    {
        // Id is stored under the key "ResultId", not "Id", so code reading this identity must use
        // that name.
        return EntityTypeHelper.GetString(new Dictionary<string, object>
        {
            {nameof(ReviewId), ReviewId},
            {"ResultId", Id},
            {nameof(Group), Group}
        });
    }

    private DeviceReviewResult()
    {
        DeviceReviewScopes = new Collection<DeviceReviewScope>();
    }

    public DeviceReviewResult(
        Guid id,
        Guid reviewId,
        string group,
        Guid groupId,
        Guid? deviceId = null,
        string deviceName = null,
        string grading = null,
        Guid? tenantId = null)
    {
        // Id is assigned directly in the constructor body. It must be set before AddScope runs,
        // because AddScope copies it into each child as ResultId.
        Id = id;
        Group = group;
        GroupId = groupId;
        ReviewId = reviewId;
        DeviceId = deviceId;
        DeviceName = deviceName;
        Grading = grading;
        TenantId = tenantId;

        DeviceReviewScopes = new Collection<DeviceReviewScope>();
    }

    public virtual Guid? TenantId { get; private set; }
    
    public virtual Guid ReviewId { get; set; }

    public virtual Guid? DeviceId { get; set; }

    public virtual string DeviceName { get; private set; }

    public virtual string Group { get; private set; }

    public virtual Guid GroupId { get; private set; }

    /// <summary>
    /// Scope has a public setter, so it can change without updating RiskRankName and RiskRankColor;
    /// SetScope sets all three together.
    /// </summary>
    public virtual decimal Scope { get; set; }

    public virtual string RiskRankName { get; private set; }

    public virtual string RiskRankColor { get; private set; }

    public virtual DeviceReviewResult SetScope(decimal scope, string riskRankName, string riskRankColor)
    {
        Scope = scope;
        RiskRankName = riskRankName;
        RiskRankColor = riskRankColor;
       return this;
    }

    public virtual string Grading { get; private set; }

    public virtual DeviceReviewResult SetGrading(string grading)
    {
        Grading = grading;
        return this;
    }


    #region 评分明细

    public virtual ICollection<DeviceReviewScope> DeviceReviewScopes { get; private set; }

    public virtual DeviceReviewResult AddScope(Guid userId, string userName, decimal scope,
        string riskName,
        string riskColor)
    {
        // A user who already has a score is ignored, matching DeviceReviewScope's key of UserId
        // and ResultId. A second score from the same user is dropped, not used to replace the
        // first.
        if (DeviceReviewScopes.Any(x => x.UserId == userId))
        {
            return this;
        }

        DeviceReviewScopes.Add(new DeviceReviewScope(userId, this.Id,
            userName, scope, riskName, riskColor));

        return this;
    }

    public virtual DeviceReviewResult SetReviewScopes(List<DeviceReviewScope> deviceReviewScopes)
    {
        // Replaces the list wholesale, without the per-user check that AddScope applies.
        DeviceReviewScopes = deviceReviewScopes;
        return this;
    }

    #endregion
}
