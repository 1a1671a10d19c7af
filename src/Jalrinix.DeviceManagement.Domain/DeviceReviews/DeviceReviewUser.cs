/*
 * Child entity linking a user to a review, with the user name copied in; it has no Id of its own.
 */
using System;
using Volo.Abp.Domain.Entities;

namespace Jalrinix.DeviceManagement.DeviceReviews;

public class DeviceReviewUser : Entity
{
    private DeviceReviewUser()
    {
    }

    public DeviceReviewUser(Guid userId, Guid reviewId, string userName)
    {
        UserId = userId;
        ReviewId = reviewId;
        UserName = userName;
    }

    public virtual Guid UserId { get; private set; }
    
    public virtual Guid ReviewId { get; private set; }

    public virtual string UserName { get; private set; }
    
    public override object[] GetKeys()
    {
        // Composite key (UserId, ReviewId), so a user is listed once per review.
        return new object[] {UserId, ReviewId};
    }
}
