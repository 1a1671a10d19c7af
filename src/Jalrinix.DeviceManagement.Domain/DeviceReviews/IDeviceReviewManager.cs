using Jalrinix.DeviceManagement.DeviceMainteabces;
using Jalrinix.WorkList.ListDefine;
using System;
using System.Threading.Tasks;

namespace Jalrinix.DeviceManagement.DeviceReviews
{
    /// <summary>
    /// 巡检&amp;点检审核过程处理服务
    /// </summary>
    public interface IDeviceReviewManager
    {
        /// <summary>
        /// 审核/管理员"完成"
        /// </summary>
        Task CompleteAsync(DeviceReview deviceReview, DeviceMainteabce deviceMainteabce,
            Guid? userid, string? userName = null, string? remark = null);

        /// <summary>
        /// 驳回
        /// </summary>
        Task RejectAsync(DeviceReview deviceReview, DeviceMainteabce deviceMainteabce,
            Guid? userid, string? userName = null, string? remark = null);

        /// <summary>
        /// 获取巡检及其结果，不存在时返回 null
        /// </summary>
        Task<DeviceReviewWithResults> GetDeviceReviewAsync(Guid reviewId);

        /// <summary>
        /// 获取巡检结果关联的清单，不存在时返回 null
        /// </summary>
        Task<ListDataWithDetails> GetListDataByResultAsync(Guid deviceReviewResultId);

        /// <summary>
        /// 巡检结果中是否有需要保养的清单项
        /// </summary>
        Task<bool> IsMainteabceableAsync(Guid reviewId);
    }
}
