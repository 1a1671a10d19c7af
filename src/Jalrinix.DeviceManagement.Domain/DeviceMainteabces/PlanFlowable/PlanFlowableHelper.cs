/*
 * Ties the maintenance audit step to settings, the review manager and the maintenance repository.
 * One call reads the setting, changes the record either locally or through the review manager, and
 * ends with a single repository update.
 */
using System.Threading.Tasks;
using Jalrinix.DeviceManagement.Audits;
using Jalrinix.DeviceManagement.DeviceReviews;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Settings;

namespace Jalrinix.DeviceManagement.DeviceMainteabces.PlanFlowable
{
    /// <summary>
    /// 计划维保审核流程辅助：按设置 DeviceMainteabce.NeedAudit 决定等待审核人，或直接审核通过
    /// </summary>
    public class PlanFlowableHelper : IPlanFlowableHelper, ITransientDependency
    {
        private readonly ISettingProvider _settingProvider;
        private readonly IDeviceReviewManager _deviceReviewManager;
        private readonly IDeviceMainteabceRepository _deviceMainteabceRepository;

        public PlanFlowableHelper(ISettingProvider settingProvider, IDeviceReviewManager deviceReviewManager,
            IDeviceMainteabceRepository deviceMainteabces)
        {
            _settingProvider = settingProvider;
            _deviceReviewManager = deviceReviewManager;
            _deviceMainteabceRepository = deviceMainteabces;
        }

        public async Task TryAuditDeviceMainteabceAsync(DeviceMainteabce deviceMainteabce, DeviceReview deviceReview)
        {
            // Only the text "true", in any letter case, counts. A missing setting or any other
            // value takes the direct-completion branch.
            if (await _settingProvider.IsTrueAsync("DeviceMainteabce.NeedAudit"))
            {
                //等待审核人审核
                deviceMainteabce.SetAuditState(AuditState.Pending);
            }
            else
            {
                await _deviceReviewManager.CompleteAsync(deviceReview, deviceMainteabce, null);
            }
            // Runs after either branch and after CompleteAsync returns, so the Pending state, or
            // anything CompleteAsync set on the record, is saved in this one update.
            await _deviceMainteabceRepository.UpdateAsync(deviceMainteabce);
        }
    }
}
