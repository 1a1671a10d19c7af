/*
 * In-memory review repository that relies only on the base class for lookups, inserts, updates and
 * deletes.
 */
using System;
using Jalrinix.DeviceManagement.DeviceReviews;
using Volo.Abp.Domain.Repositories.MemoryDb;

namespace Jalrinix.DeviceManagement.MemoryDb
{
    public class MemoryDbDeviceReviewRepository : MemoryDbRepository<DeviceReview, Guid>, IDeviceReviewRepository
    {
    }
}
