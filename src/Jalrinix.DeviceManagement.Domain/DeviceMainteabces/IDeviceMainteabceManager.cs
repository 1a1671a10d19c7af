using Jalrinix.WorkList.ListDefine;
using System;
using System.Threading.Tasks;

namespace Jalrinix.DeviceManagement.DeviceMainteabces
{
    /// <summary>
    /// 保养领域服务
    /// </summary>
    public interface IDeviceMainteabceManager
    {
        /// <summary>
        /// 删除保养及其未开始/执行中的保养包
        /// </summary>
        Task DeleteAsync(Guid id);

        /// <summary>
        /// 获取保养的 SOP 清单，无 SOP 时返回 null
        /// </summary>
        Task<ListDataWithDetails> GetListDataAsync(Guid deviceMainteabceId);

        /// <summary>
        /// 由巡检创建（或更新）计划维保
        /// </summary>
        Task<DeviceMainteabce> CreateDeviceMainteabceByDeviceReviewAsync(Guid deviceReviewId,
            Guid? defaultOrganizationUnitId = null);

        /// <summary>
        /// 获取保养设备的清单，不存在时返回 null
        /// </summary>
        Task<ListDataWithDetails> GetListDataByDeviceAsync(Guid deviceMainteabceDetailId);

        /// <summary>
        /// 获取保养设备的清单，不存在时返回 null
        /// </summary>
        Task<ListDataWithDetails> GetListDataByDeviceAsync(DeviceMainteabceDetail deviceMainteabceDetail);
    }
}
