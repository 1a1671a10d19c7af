/*
 * In-memory review result repository; GetListAllAsync returns every result whose ReviewId matches,
 * after the base tenant filter, or an empty list when none match.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Jalrinix.DeviceManagement.DeviceReviews;
using Volo.Abp.Domain.Repositories.MemoryDb;

namespace Jalrinix.DeviceManagement.MemoryDb
{
    public class MemoryDbDeviceReviewResultRepository : MemoryDbRepository<DeviceReviewResult, Guid>, IDeviceReviewResultRepository
    {
        public Task<List<DeviceReviewResult>> GetListAllAsync(Guid reviewId)
            => GetListAsync(x => x.ReviewId == reviewId);
    }
}
