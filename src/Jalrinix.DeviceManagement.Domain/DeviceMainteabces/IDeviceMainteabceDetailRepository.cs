using System;
using Volo.Abp.Domain.Repositories;

namespace Jalrinix.DeviceManagement.DeviceMainteabces;

/// <summary>
/// 保养设备清单仓储
/// </summary>
public interface IDeviceMainteabceDetailRepository : IRepository<DeviceMainteabceDetail, Guid>
{
}
