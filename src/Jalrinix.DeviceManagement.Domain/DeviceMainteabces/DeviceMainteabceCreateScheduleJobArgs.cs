/*
 * Background job arguments carrying a job type Id and tenant, registered under the fixed job name
 * given in the attribute.
 */
using System;
using Volo.Abp.BackgroundJobs;

namespace Jalrinix.DeviceManagement.DeviceMainteabces;

[BackgroundJobName("DeviceMainteabceCreateScheduleJob")]
public class DeviceMainteabceCreateScheduleJobArgs
{
    public Guid DeviceMainteabceId { get; set; }
    public Guid? TenantId { get; set; }
}
