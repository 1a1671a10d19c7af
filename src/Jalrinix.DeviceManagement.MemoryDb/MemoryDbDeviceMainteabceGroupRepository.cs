/*
 * Binds the maintenance group repository contract to the shared in-memory store, adding nothing to
 * the base repository.
 */
using System;
using Jalrinix.DeviceManagement.DeviceMainteabces.Groups;
using Volo.Abp.Domain.Repositories.MemoryDb;

namespace Jalrinix.DeviceManagement.MemoryDb
{
    public class MemoryDbDeviceMainteabceGroupRepository : MemoryDbRepository<DeviceMainteabceGroup, Guid>, IDeviceMainteabceGroupRepository
    {
    }
}
