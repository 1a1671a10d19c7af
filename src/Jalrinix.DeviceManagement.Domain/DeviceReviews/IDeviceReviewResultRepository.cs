using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;

namespace Jalrinix.DeviceManagement.DeviceReviews;

/// <summary>
/// 巡检结果仓储
/// </summary>
public interface IDeviceReviewResultRepository : IRepository<DeviceReviewResult, Guid>
{
    /// <summary>
    /// 获取某次巡检的全部结果
    /// </summary>
    Task<List<DeviceReviewResult>> GetListAllAsync(Guid reviewId);
}
