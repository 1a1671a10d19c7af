/*
 * Arguments carrying an optional package Id, work order Id and tenant; each of the three may be
 * null.
 */
using System;
using Volo.Abp.BackgroundJobs;

namespace Jalrinix.DeviceManagement.DeviceMainteabces;

/// <summary>
///  任务实例生成作业
/// </summary>
public class DeviceMainteabceTaskInstanceCreateJobArgs
{
    public Guid? PackageId { get; set; }
    public Guid? WorkOrderId { get; set; }
    public Guid? TenantId { get; set; }
}
