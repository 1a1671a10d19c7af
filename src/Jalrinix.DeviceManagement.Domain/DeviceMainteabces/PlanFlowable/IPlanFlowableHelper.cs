using Jalrinix.DeviceManagement.DeviceReviews;
using System.Threading.Tasks;

namespace Jalrinix.DeviceManagement.DeviceMainteabces.PlanFlowable
{
    /// <summary>
    /// 计划维保审核流程辅助
    /// </summary>
    public interface IPlanFlowableHelper
    {
        /// <summary>
        /// 尝试提交计划维保审核
        /// </summary>
        Task TryAuditDeviceMainteabceAsync(DeviceMainteabce deviceMainteabce, DeviceReview deviceReview);
    }
}
