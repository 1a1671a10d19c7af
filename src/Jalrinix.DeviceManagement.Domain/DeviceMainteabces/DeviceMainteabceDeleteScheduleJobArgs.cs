/*
 * Job arguments carrying the whole job type aggregate, not just its Id.
 */
using Volo.Abp.BackgroundJobs;

namespace Jalrinix.DeviceManagement.DeviceMainteabces;

public class DeviceMainteabceDeleteScheduleJobArgs
{
    public DeviceMainteabce DeviceMainteabce { get; set; }
}
