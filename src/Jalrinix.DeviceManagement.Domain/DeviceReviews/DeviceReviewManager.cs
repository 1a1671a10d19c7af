/*
 * Drives the audit outcome of device reviews and reads their linked list data. CompleteAsync and
 * RejectAsync set the audit state on both the review and the supplied DeviceMainteabce. They then
 * move the plan device linked through DeviceReviewId to Completed or back to Waiting, and append a
 * log entry when a user id is given. The read methods chain lookups from a review to its results,
 * then to the ListData registered under DeviceReviewResult.EntityTypeName, then to items and
 * attachments, returning null or false as soon as a link is missing. DeviceReviewPublishEventData
 * is the payload queued by DeviceReview.Publish.
 */
using Jalrinix.AttachmentManagement.Attachments;
using Jalrinix.DeviceManagement.Audits;
using Jalrinix.DeviceManagement.DeviceMainteabces;
using Jalrinix.DeviceManagement.DeviceMainteabces.DeviceMainteabcePlans;
using Jalrinix.WorkList.ListDefine;
using System;
using System.Threading.Tasks;
using Volo.Abp.Domain.Services;
using Volo.Abp.EventBus;
using Volo.Abp.MultiTenancy;
using Volo.Abp.Specifications;
using Volo.Abp.Uow;

namespace Jalrinix.DeviceManagement.DeviceReviews
{
    /// <summary>
    /// 巡检&点检审核过程处理服务
    /// </summary>
    public class DeviceReviewManager: DomainService,IDeviceReviewManager
    {
        private readonly IDeviceReviewRepository _deviceReviewRepository;
        private readonly IDeviceReviewResultRepository _deviceReviewResultRepository;
        private readonly IDeviceMainteabcePlanDeviceRepository _deviceMainteabcePlanDeviceRepository;
        private readonly IListDataManager _listDataManager;
        private readonly IListDataRepository _listDataRepository;

        public DeviceReviewManager(IDeviceReviewRepository deviceReviews,
            IDeviceReviewResultRepository deviceReviewResults,
            IDeviceMainteabcePlanDeviceRepository deviceMainteabcePlanDeviceRepository,
            IListDataRepository listDatas,IListDataManager listDataManager)
        {
            _deviceReviewRepository = deviceReviews;
            _deviceReviewResultRepository = deviceReviewResults;
            _deviceMainteabcePlanDeviceRepository = deviceMainteabcePlanDeviceRepository;
            _listDataManager = listDataManager;
            _listDataRepository = listDatas;
        }
       /// <summary>
       /// 审核/管理员"完成"
       /// </summary>
       /// <param name="deviceReview"></param>
       /// <param name="deviceMainteabce"></param>
       /// <returns></returns>
        public async Task CompleteAsync(DeviceReview deviceReview,DeviceMainteabce deviceMainteabce, 
            Guid? userid,string? userName=null,string? remark=null)
        {
            // Approval also sets the work state to Completed. The review and the DeviceMainteabce
            // are changed only in memory here; the plan device is the only object this method
            // passes to a repository update.
            deviceReview.SetAuditState(AuditState.Approved);
            deviceReview.SetState(DeviceReviewState.Completed);
            deviceMainteabce.SetAuditState(AuditState.Approved);

            var deviceMainteabcePlanDevice = 
                await _deviceMainteabcePlanDeviceRepository
                .FindAsync(x => x.DeviceReviewId.HasValue && x.DeviceReviewId.Value == deviceReview.Id);
            // A review with no linked plan device is still approved; only the plan step is
            // skipped.
            if (deviceMainteabcePlanDevice != null)
            {
                deviceMainteabcePlanDevice.SetState(DeviceMainteabcePlanDeviceState.Completed);
                await _deviceMainteabcePlanDeviceRepository.UpdateAsync(deviceMainteabcePlanDevice);
            }
            // Without a user id no log entry is written, so the decision leaves no AuditLoggings
            // record.
            if (userid.HasValue)
            {
                deviceReview.AddLogging(new DeviceReviewAuditLogging(
                    GuidGenerator.Create(),
                    deviceReview.Id,
                    AuditState.Approved,
                    userid.Value,
                    userName,
                    remark));
            }
        }
        public async Task RejectAsync(DeviceReview deviceReview, DeviceMainteabce deviceMainteabce,
            Guid? userid, string? userName=null, string? remark = null)
        {
            deviceReview.SetAuditState(AuditState.Rejected);
            // Rejection returns the review to draft so that Publish can be called on it again.
            // State is left as it was, unlike in CompleteAsync.
            deviceReview.IsDraft = true;
            deviceMainteabce.SetAuditState(AuditState.Rejected);

            var deviceMainteabcePlanDevice =
                await _deviceMainteabcePlanDeviceRepository
                .FindAsync(x => x.DeviceReviewId.HasValue && x.DeviceReviewId.Value == deviceReview.Id);
            if (deviceMainteabcePlanDevice != null)
            {
                // Waiting puts the plan device back in line for another review instead of closing
                // it.
                deviceMainteabcePlanDevice.SetState(DeviceMainteabcePlanDeviceState.Waiting);
                await _deviceMainteabcePlanDeviceRepository.UpdateAsync(deviceMainteabcePlanDevice);
            }
            if (userid.HasValue)
            {
                deviceReview.AddLogging(new DeviceReviewAuditLogging(
                    GuidGenerator.Create(),
                    deviceReview.Id,
                    AuditState.Rejected,
                    userid.Value,
                    userName,
                    remark));
            }
        }
        public async Task<DeviceReviewWithResults> GetDeviceReviewAsync(Guid reviewId)
        {
            var deviceReview = await _deviceReviewRepository.FindAsync(reviewId);
            if (deviceReview == null)
            {
                // Null signals a missing review, so callers must check the result before reading
                // Review or Results.
                return null;
            }
            var deviceReviewResults = await _deviceReviewResultRepository.GetListAllAsync(reviewId);
            return new DeviceReviewWithResults
            {
                Review = deviceReview,
                Results = deviceReviewResults
            };
        }

        public async Task<ListDataWithDetails> GetListDataByResultAsync(Guid deviceReviewResultId)
        {
            var deviceReviewResult = await _deviceReviewResultRepository.FindAsync(deviceReviewResultId);
            if (deviceReviewResult == null)
            {
                return null;
            }
            var listData = await _listDataManager.FindAsync(DeviceReviewResult.EntityTypeName,
                deviceReviewResult.GetEntityId());
            if (listData == null)
            {
                return null;
            }
            var result = await _listDataRepository.GetWithDetailsAsync(listData.Id);
            // Attachments are fetched one item at a time and assigned onto each item of the
            // returned details object.
            foreach (var item in result.Items)
            {
                item.Attachments = await _listDataManager.GetAttachmentsAsync(item);
            }
            return result;
        }

        /// <summary>
        /// Returns true as soon as any result of the review has ListData with at least one item.
        /// For example, with three results where only the second has items, the loop stops after
        /// the second. No results, or none with items, gives false.
        /// </summary>
        public async Task<bool> IsMainteabceableAsync(Guid reviewId)
        {
            var deviceReviewResults = await _deviceReviewResultRepository.GetListAllAsync(reviewId);
            foreach ( var deviceReviewResult in deviceReviewResults)
            {
                var listData = await _listDataManager.FindAsync(DeviceReviewResult.EntityTypeName,
                    deviceReviewResult.GetEntityId());
                if (listData != null)
                {
                    var listDataitems = await _listDataManager.FindItemsAsync(listData.Id);
                    if (!listDataitems.IsNullOrEmpty())
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }

    /// <summary>
    /// 发布巡检
    /// </summary>
    [EventName("Jalrinix.DeviceManagement.DeviceReviews.Publish")]
    public class DeviceReviewPublishEventData
    {
        /// <summary>
        /// Carries the published review instance itself, as set by DeviceReview.Publish.
        /// </summary>
        public DeviceReview Entity { get; set; }
    }
}
