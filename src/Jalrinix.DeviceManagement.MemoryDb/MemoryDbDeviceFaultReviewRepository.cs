/*
 * In-memory fault review repository with no members of its own; storage and queries come from
 * MemoryDbRepository.
 */
using System;
using Jalrinix.DeviceManagement.FaultReviewing;
using Volo.Abp.Domain.Repositories.MemoryDb;

namespace Jalrinix.DeviceManagement.MemoryDb
{
    public class MemoryDbDeviceFaultReviewRepository : MemoryDbRepository<DeviceFaultReview, Guid>, IDeviceFaultReviewRepository
    {
    }
}
