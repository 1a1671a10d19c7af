using System;
using Volo.Abp.Domain.Repositories;

namespace Jalrinix.DeviceManagement.DeviceMainteabces;

/// <summary>
/// 保养工单仓储
/// </summary>
public interface IDeviceMainteabceWorkOrderRepository : IRepository<DeviceMainteabceWorkOrder, Guid>
{
}
