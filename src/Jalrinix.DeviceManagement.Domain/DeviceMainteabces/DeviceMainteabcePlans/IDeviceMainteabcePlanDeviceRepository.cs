using System;
using Volo.Abp.Domain.Repositories;

namespace Jalrinix.DeviceManagement.DeviceMainteabces.DeviceMainteabcePlans
{
    /// <summary>
    /// 保养计划设备仓储
    /// </summary>
    public interface IDeviceMainteabcePlanDeviceRepository : IRepository<DeviceMainteabcePlanDevice, Guid>
    {
    }
}
