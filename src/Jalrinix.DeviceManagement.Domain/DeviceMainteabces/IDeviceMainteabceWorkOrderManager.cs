using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Jalrinix.WorkList.ListDefine;

namespace Jalrinix.DeviceManagement.DeviceMainteabces;

/// <summary>
/// 保养工单业务逻辑
/// </summary>
public interface IDeviceMainteabceWorkOrderManager
{
    /// <summary>
    /// 获取工单的作业项
    /// </summary>
    Task<List<ListDataItem>> GetListDataItemsAsync(Guid id);

    /// <summary>
    /// 获取工单的作业表
    /// </summary>
    Task<ListDataWithDetails> GetListDataAsync(Guid id);

    /// <summary>
    /// 获取工单的作业表
    /// </summary>
    Task<ListDataWithDetails> GetListDataAsync(DeviceMainteabceWorkOrder order);

    /// <summary>
    /// 按保养的设备清单创建工单
    /// </summary>
    Task CreateWorkOrderByDeviceReviewAsync(DeviceMainteabce deviceMainteabce, WorkOrderState initState = WorkOrderState.Ready);
}
