using System;
using Volo.Abp.Domain.Repositories;

namespace Jalrinix.DeviceManagement.DeviceMainteabces;

/// <summary>
/// 保养（作业类型）仓储
/// </summary>
public interface IDeviceMainteabceRepository : IRepository<DeviceMainteabce, Guid>
{
}
