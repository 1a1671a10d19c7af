/*
 * In-memory maintenance package repository; the entity and its contract live in the Packages and
 * Packagess namespaces, and the base class supplies every operation.
 */
using System;
using Jalrinix.DeviceManagement.DeviceMainteabces.Packages;
using Jalrinix.DeviceManagement.DeviceMainteabces.Packagess;
using Volo.Abp.Domain.Repositories.MemoryDb;

namespace Jalrinix.DeviceManagement.MemoryDb
{
    public class MemoryDbDeviceMainteabcePackageRepository : MemoryDbRepository<DeviceMainteabcePackage, Guid>, IDeviceMainteabcePackageRepository
    {
    }
}
