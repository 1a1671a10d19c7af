using System;
using Volo.Abp.Domain.Repositories;

namespace Jalrinix.DeviceManagement.DeviceReviews
{
    /// <summary>
    /// 巡检&amp;点检仓储
    /// </summary>
    public interface IDeviceReviewRepository : IRepository<DeviceReview, Guid>
    {
    }
}
