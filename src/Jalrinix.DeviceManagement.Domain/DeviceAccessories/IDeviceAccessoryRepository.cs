/*
 * Repository contract for accessories keyed by Guid, adding no members.
 */
using System;
using Volo.Abp.Domain.Repositories;

namespace Jalrinix.DeviceManagement.DeviceAccessories
{
    public interface IDeviceAccessoryRepository : IRepository<DeviceAccessory, Guid>
    {
    }
}
