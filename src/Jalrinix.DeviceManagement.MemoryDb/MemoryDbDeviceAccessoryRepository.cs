/*
 * In-memory accessory repository; MemoryDbRepository supplies every operation and also applies the
 * tenant filter.
 */
using System;
using Jalrinix.DeviceManagement.DeviceAccessories;
using Volo.Abp.Domain.Repositories.MemoryDb;

namespace Jalrinix.DeviceManagement.MemoryDb
{
    public class MemoryDbDeviceAccessoryRepository : MemoryDbRepository<DeviceAccessory, Guid>, IDeviceAccessoryRepository
    {
    }
}
