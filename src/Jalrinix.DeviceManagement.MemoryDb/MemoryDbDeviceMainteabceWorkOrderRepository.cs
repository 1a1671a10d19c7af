/*
 * In-memory maintenance work order repository; it adds no queries, so callers use the inherited id
 * and predicate lookups.
 */
using System;
using Jalrinix.DeviceManagement.DeviceMainteabces;
using Volo.Abp.Domain.Repositories.MemoryDb;

namespace Jalrinix.DeviceManagement.MemoryDb
{
    public class MemoryDbDeviceMainteabceWorkOrderRepository : MemoryDbRepository<DeviceMainteabceWorkOrder, Guid>, IDeviceMainteabceWorkOrderRepository
    {
    }
}
