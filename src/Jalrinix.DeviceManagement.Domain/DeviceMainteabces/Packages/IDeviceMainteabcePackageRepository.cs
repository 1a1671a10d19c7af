using System;
using Jalrinix.DeviceManagement.DeviceMainteabces.Packages;
using Volo.Abp.Domain.Repositories;

namespace Jalrinix.DeviceManagement.DeviceMainteabces.Packagess
{
    /// <summary>
    /// 保养包仓储
    /// </summary>
    public interface IDeviceMainteabcePackageRepository : IRepository<DeviceMainteabcePackage, Guid>
    {
    }
}
