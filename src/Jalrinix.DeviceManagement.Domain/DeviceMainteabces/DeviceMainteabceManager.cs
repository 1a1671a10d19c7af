/*
 * Manages maintenance plans built from device reviews: it creates a plan from a review, rebuilds
 * the plan's checklist from the review results' checklists, reads that checklist back, and deletes
 * plans. CreateDeviceMainteabceByDeviceReviewAsync runs the main path inside a new unit of work.
 * It loads the review with its results, finds or inserts the plan, rebuilds the checklist, links
 * the review to the plan, hands both to the audit helper and saves the review. The rebuilt
 * checklist is bound to the plan detail's entity id under DeviceMainteabceDetail.FullTypeName, and
 * GetListDataByDeviceAsync looks it up by that same pair. GetListDataAsync instead reads from the
 * work-list provider through the plan's first Sop link.
 */
using Jalrinix.AttachmentManagement.Attachments;
using Jalrinix.DeviceManagement.Audits;
using Jalrinix.DeviceManagement.DeviceAccessories;
using Jalrinix.DeviceManagement.DeviceMainteabces.PlanFlowable;
using Jalrinix.DeviceManagement.DeviceMainteabces.Sops;
using Jalrinix.DeviceManagement.DeviceReviews;
using Jalrinix.DeviceManagement.DeviceMainteabces.Packagess;
using Jalrinix.WorkList.CompanyListDatas;
using Jalrinix.WorkList.ListDefine;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Jalrinix.DeviceManagement.DeviceMainteabces.Packages;
using Microsoft.EntityFrameworkCore;
using Volo.Abp;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Domain.Services;
using Volo.Abp.Uow;

namespace Jalrinix.DeviceManagement.DeviceMainteabces
{
    public class DeviceMainteabceManager : DomainService, IDeviceMainteabceManager
    {
        private readonly IDeviceReviewRepository _deviceReviewRepository;
        private readonly IDeviceReviewResultRepository _deviceReviewResultRepository;
        private readonly IPlanFlowableHelper _planFlowableHelper;
        private readonly IDeviceReviewManager _deviceReviewManager;
        private readonly IDeviceMainteabceRepository _deviceMainteabceRepository;
        private readonly IDeviceMainteabceDetailRepository _deviceMainteabceDetails;
        private readonly IListDataManager _listDataManager;
        private readonly IListDataRepository _listDataRepository;
        private readonly IListDataItemRepository _listDataItemRepository;
        private readonly IDeviceMainteabcePackageRepository _deviceMainteabcePackageRepository;
        private readonly IDeviceAccessoryManager _deviceAccessoryManager;
        private readonly IWorkListProvider _workListProvider;
        private readonly IUnitOfWorkManager _unitOfWorkManager;

        public DeviceMainteabceManager(
            IDeviceReviewRepository deviceReviewRepository,
            IDeviceReviewResultRepository deviceReviewResultRepository,
            IPlanFlowableHelper planFlowableHelper,
            IDeviceReviewManager deviceReviewManager,
            IDeviceMainteabceRepository deviceMainteabces,
            IListDataManager listDataManager,
            IListDataRepository listDatas,
            IListDataItemRepository listDataItems,
            IDeviceMainteabceDetailRepository deviceMainteabceDetails,
            IDeviceMainteabcePackageRepository deviceMainteabcePackageRepository,
            IDeviceAccessoryManager deviceAccessoryManager,
            IUnitOfWorkManager unitOfWorkManager,
            IWorkListProvider workListProvider)
        {
            _deviceReviewRepository = deviceReviewRepository;
            _deviceReviewResultRepository = deviceReviewResultRepository;
            _planFlowableHelper = planFlowableHelper;
            _deviceReviewManager = deviceReviewManager;
            _deviceMainteabceRepository = deviceMainteabces;
            _listDataManager = listDataManager;
            _listDataRepository = listDatas;
            _listDataItemRepository = listDataItems;
            _deviceMainteabceDetails = deviceMainteabceDetails;
            _deviceMainteabcePackageRepository = deviceMainteabcePackageRepository;
            _deviceAccessoryManager = deviceAccessoryManager;
            _unitOfWorkManager = unitOfWorkManager;
            _workListProvider = workListProvider;
        }

        /// <summary>
        /// The package deletes and the plan delete run in one unit of work, so they are committed
        /// together. GetAsync throws when no plan has this id.
        /// </summary>
        [UnitOfWork]
        public virtual async Task DeleteAsync(Guid id)
        {
            var mainteabce = await _deviceMainteabceRepository.GetAsync(id);
            // A plan whose AuditState is Over counts as published and cannot be deleted.
            if (mainteabce.AuditState == AuditState.Over)
            {
                throw new AbpException("已经发布的任务不能删除!");
            }

            // Only packages of this plan still in 初始化 or 执行 are removed. Packages in any other
            // state are left in place.
            List<DeviceMainteabcePackage> packages = await (await _deviceMainteabcePackageRepository.GetQueryableAsync())
                .Where(x => x.DeviceMainteabceId == id)
                .Where(x => x.State == DeviceMainteabcePackageState.初始化 ||
                            x.State == DeviceMainteabcePackageState.执行)
                .ToListAsync();

            await _deviceMainteabcePackageRepository.DeleteManyAsync(packages);

            await _deviceMainteabceRepository.DeleteAsync(id);
        }


        /// <summary>
        /// Returns null when the plan has no Sop links. Otherwise only the SopListId of the first
        /// link is read, so a plan with several links returns a single list.
        /// </summary>
        public async Task<ListDataWithDetails> GetListDataAsync(Guid deviceMainteabceId)
        {
            var maintenance = await _deviceMainteabceRepository.GetAsync(deviceMainteabceId);
            // Loads the plan's Sops collection so that the emptiness check and FirstOrDefault
            // below see the stored links.
            await _deviceMainteabceRepository.EnsureCollectionLoadedAsync(maintenance, x => x.Sops);
            if (!maintenance.Sops.Any())
            {
                return null;
            }

            var sopId = maintenance.Sops.FirstOrDefault().SopListId;
            CompanyListDataWithDetails companyListDataWithDetails = await _workListProvider.GetListData(sopId);

            CompanyListData sop = companyListDataWithDetails.List;
            IEnumerable<CompanyListDataItem> companyListDataItems = companyListDataWithDetails.Items;
            // Copies the company list and its items field by field into ListData and ListDataItem
            // objects, carrying each item's attachments over. Items is a deferred Select, so the
            // item objects are built only when the caller enumerates it.
            return new ListDataWithDetails
            {
                List = new ListData(sop.Id, sop.Name, sop.Description, sop.IsRelease, sop.BusinessName,
                    sop.EntityTypeName, sop.EntityId, sop.CategoryId, sop.ParentId, sop.TenantId),
                Items = companyListDataItems.Select(x => new ListDataItem(x.Id, x.CompanyListDataId, x.Name, x.Group,
                    x.Description,
                    x.EntityTypeName, x.EntityId, x.Sort, x.TenantId) {Attachments = x.Attachments}
                )
            };
        }

        /// <summary>
        /// Rebuilds the plan's checklist from scratch. It deletes the list bound to the plan's
        /// first detail, inserts a new list and appends copies of every result checklist's items.
        /// Sort numbers run across all results: with two results holding 3 and 2 items, the copies
        /// get Sort 0 to 4 in result order. FirstAsync throws if the plan has no detail.
        /// </summary>
        private async Task CreateOrUpdateListAsync(DeviceReviewWithResults deviceReviewWithResult,
            DeviceMainteabce deviceMainteabce)
        {
            DeviceMainteabceDetail deviceMainteabceDetail =
                await _deviceMainteabceDetails.FirstAsync(x => x.DeviceMainteabceId == deviceMainteabce.Id);
            // Removing lists with this entity id first means a repeated call replaces the
            // checklist instead of adding a second one.
            await _listDataRepository.DeleteAsync(x => x.EntityId == deviceMainteabceDetail.GetEntityId());

            // The new list is created as released, with business name SOP. It is bound to the
            // detail through FullTypeName and the detail's entity id, which is the pair
            // GetListDataByDeviceAsync searches by.
            var list = new ListData(GuidGenerator.Create(), deviceMainteabce.Name + "(SOP清单)",
                "设备:" + deviceReviewWithResult.Review.DeviceName + "回顾记录对应的清单",
                true, "SOP", DeviceMainteabceDetail.FullTypeName, deviceMainteabceDetail.GetEntityId(),
                tenantId: deviceReviewWithResult.Review.TenantId);
            await _listDataRepository.InsertAsync(list);

            var index = 0;
            foreach (var deviceReviewResult in deviceReviewWithResult.Results)
            {
                ListDataWithDetails sop = await _deviceReviewManager.GetListDataByResultAsync(deviceReviewResult.Id);

                // Results without a checklist are skipped and do not advance the Sort index.
                if (sop == null)
                {
                    continue;
                }

                foreach (var item in sop.Items)
                {
                    // Each copy gets a new id under the new list, and the running index replaces
                    // the source item's own Sort.
                    ListDataItem listDataItem = new ListDataItem(
                        GuidGenerator.Create(), list.Id, item.Name, item.Group,
                        item.Description, item.EntityTypeName, item.EntityId, index,
                        deviceReviewWithResult.Review.TenantId);
                    foreach (var extraProperty in item.ExtraProperties)
                    {
                        listDataItem.SetProperty(extraProperty.Key, extraProperty.Value);
                    }

                    // The copy is inserted first. Its attachments are then linked, and accessories
                    // are copied from the source item's entity id to the copy's.
                    await _listDataItemRepository.InsertAsync(listDataItem);
                    foreach (var attachment in item.Attachments)
                    {
                        await _listDataManager.LinkAttachmentToItemAsync(listDataItem, attachment);
                    }

                    //copy accessory
                    await _deviceAccessoryManager.CopyAsync(item.GetEntityId(), listDataItem.GetEntityId());
                    // The index advances once per copied item, not per result.
                    index++;
                }
            }
        }

        /// <summary>
        /// Begin(requiresNew: true) opens an inner unit of work that is committed only by
        /// CompleteAsync at the end. If an exception occurs before that point, nothing done here is
        /// committed.
        /// </summary>
        [UnitOfWork]
        public async Task<DeviceMainteabce> CreateDeviceMainteabceByDeviceReviewAsync(Guid deviceReviewId,
            Guid? defaultOrganizationUnitId = null)
        {
            using var uow = _unitOfWorkManager.Begin(requiresNew: true);

            DeviceReviewWithResults deviceReviewWithResult = await _deviceReviewManager.GetDeviceReviewAsync(deviceReviewId);

            // An existing plan for this review is reused. In that case no new detail is added and
            // only the checklist is rebuilt.
            DeviceMainteabce deviceMainteabce = await _deviceMainteabceRepository.FindAsync(x => x.DeviceReviewId == deviceReviewId);
            if (deviceMainteabce == null)
            {
                // The code is a fresh random Guid string, the level is 1 and the type is 計划维保. The
                // name, description, tenant and creator are taken from the review.
                deviceMainteabce = new DeviceMainteabce(
                    id: GuidGenerator.Create(),
                    code: GuidGenerator.Create().ToString(),
                    name: deviceReviewWithResult.Review.DeviceName + "-计划维保",
                    level: 1,
                    organizationUnitId: defaultOrganizationUnitId,
                    DeviceMainteabceType.计划维保,
                    deviceReviewWithResult.Review.Id,
                    timeStrategyId: null,
                    description: deviceReviewWithResult.Review.DeviceName + "-计划维保",
                    tenantId: deviceReviewWithResult.Review.TenantId
                    )
                {
                    CreatorId = deviceReviewWithResult.Review.CreatorId
                };

                // A new plan gets exactly one detail, for the reviewed device, in
                // DeviceMainteabceDetail.DefaultGroup.
                var mainteabceDetail = new DeviceMainteabceDetail(GuidGenerator.Create(),
                    deviceReviewWithResult.Review.DeviceId,
                    deviceMainteabce.Id, deviceReviewWithResult.Review.DeviceName,
                    deviceReviewWithResult.Review.DeviceCode, deviceReviewWithResult.Review.DevicePosition,
                    deviceReviewWithResult.Review.DeviceOrganizationUnit, group: DeviceMainteabceDetail.DefaultGroup,
                    tenantId: deviceReviewWithResult.Review.TenantId);
                deviceMainteabce.AddDetail(mainteabceDetail);

                // The true argument saves the plan at once, so the FirstAsync query in
                // CreateOrUpdateListAsync can find the new detail.
                deviceMainteabce = await _deviceMainteabceRepository.InsertAsync(deviceMainteabce, true);
            }

            await CreateOrUpdateListAsync(deviceReviewWithResult, deviceMainteabce);

            // The link to the plan is set on the review before the audit helper call. The single
            // UpdateAsync below then stores it together with the review.
            deviceReviewWithResult.Review.SetDeviceMainteabceId(deviceMainteabce.Id);

            //尝试提交审核
            await _planFlowableHelper.TryAuditDeviceMainteabceAsync(deviceMainteabce, deviceReviewWithResult.Review);

            await _deviceReviewRepository.UpdateAsync(deviceReviewWithResult.Review);

            // Commits the inner unit of work. The plan is returned whether it was created here or
            // reused.
            await uow.CompleteAsync();
            return deviceMainteabce;
        }


        /// <summary>
        /// Returns null when no detail has this id. Otherwise it delegates to the overload that
        /// takes the detail.
        /// </summary>
        public async Task<ListDataWithDetails> GetListDataByDeviceAsync(Guid deviceMainteabceDetailId)
        {
            DeviceMainteabceDetail deviceMainteabceDetail =
                await _deviceMainteabceDetails.FindAsync(deviceMainteabceDetailId);
            if (deviceMainteabceDetail == null)
            {
                return null;
            }

            return await GetListDataByDeviceAsync(deviceMainteabceDetail);
        }

        /// <summary>
        /// Finds the list bound to the detail by type name and entity id, which is how
        /// CreateOrUpdateListAsync stores it. Returns null when no such list exists.
        /// </summary>
        public async Task<ListDataWithDetails> GetListDataByDeviceAsync(
            DeviceMainteabceDetail deviceMainteabceDetail)
        {
            //根据实体查找
            var list = await _listDataManager.FindAsync(DeviceMainteabceDetail.FullTypeName,
                deviceMainteabceDetail.GetEntityId());
            if (list == null)
            {
                return null;
            }

            // Attachments are fetched one call per item and stored on that item before the result
            // is returned.
            List<ListDataItem> items = await _listDataManager.FindItemsAsync(list.Id);
            //关联附件
            foreach (var item in items)
            {
                item.Attachments = await _listDataManager.GetAttachmentsAsync(item);
            }

            return new ListDataWithDetails {List = list, Items = items};
        }
    }
}
