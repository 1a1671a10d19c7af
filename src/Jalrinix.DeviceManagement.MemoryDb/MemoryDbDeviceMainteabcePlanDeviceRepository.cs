/*
 * In-memory store for maintenance plan devices, keyed by Guid, with every operation inherited from
 * MemoryDbRepository.
 */
using System;
using Jalrinix.DeviceManagement.DeviceMainteabces.DeviceMainteabcePlans;
using Volo.Abp.Domain.Repositories.MemoryDb;

namespace Jalrinix.DeviceManagement.MemoryDb
{
    public class MemoryDbDeviceMainteabcePlanDeviceRepository : MemoryDbRepository<DeviceMainteabcePlanDevice, Guid>, IDeviceMainteabcePlanDeviceRepository
    {
    }
}
