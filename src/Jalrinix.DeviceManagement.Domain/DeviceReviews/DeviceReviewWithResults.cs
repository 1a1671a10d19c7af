/*
 * Plain holder pairing a review with its list of results so both can be returned together.
 */
using System.Collections.Generic;

namespace Jalrinix.DeviceManagement.DeviceReviews;

public class DeviceReviewWithResults
{
    public DeviceReview Review { get; set; }
    public List<DeviceReviewResult> Results { get; set; }
}
