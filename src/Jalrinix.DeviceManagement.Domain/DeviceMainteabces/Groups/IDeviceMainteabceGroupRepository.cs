using System;
using Volo.Abp.Domain.Repositories;

namespace Jalrinix.DeviceManagement.DeviceMainteabces.Groups
{
    /// <summary>
    /// 保养分组仓储
    /// </summary>
    public interface IDeviceMainteabceGroupRepository : IRepository<DeviceMainteabceGroup, Guid>
    {
    }
}
