/*
 * Arguments for stopping a scheduled job, identified by its string JobId and tenant.
 */
using System;
using Volo.Abp.BackgroundJobs;

namespace Jalrinix.DeviceManagement.DeviceMainteabces;


public class DeviceMainteabceStopScheduleJobArgs
{
    public string JobId { get; set; }
    public Guid? TenantId { get; set; }
}
