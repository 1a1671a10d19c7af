using System;
using Volo.Abp.Domain.Repositories;

namespace Jalrinix.DeviceManagement.FaultReviewing
{
    /// <summary>
    /// 设备故障复盘仓储
    /// </summary>
    public interface IDeviceFaultReviewRepository : IRepository<DeviceFaultReview, Guid>
    {
    }
}
