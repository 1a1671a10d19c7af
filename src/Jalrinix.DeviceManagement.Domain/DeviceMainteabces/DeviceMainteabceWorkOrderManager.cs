/*
 * Reads and generates the work lists attached to maintenance work orders. Lookups find an order's
 * list through the order's full type name and its entity id string, the same pair that
 * CreateWorkOrderByDeviceReviewAsync stamps on each new list. That method turns each device detail
 * that has a template list into its own work order. It then copies the template into a new list
 * owned by that order, links attachments, copies accessory data and tags any referenced to-do or
 * fault review items. Records are inserted with immediate saving, so each later step runs against
 * rows already written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using JetBrains.Annotations;
using Jalrinix.AbpExtensions.Core.EntityExtensions;
using Jalrinix.AttachmentManagement.Attachments;
using Jalrinix.DeviceManagement.CodeGenerator;
using Jalrinix.DeviceManagement.DeviceAccessories;
using Jalrinix.DeviceManagement.FaultReviewing;
using Jalrinix.Todo.Items;
using Jalrinix.WorkList.ListDefine;
using Volo.Abp;
using Volo.Abp.Uow;
using Volo.Abp.Data;
using Volo.Abp.Domain;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Domain.Services;
using Volo.Abp.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;
namespace Jalrinix.DeviceManagement.DeviceMainteabces;

/// <summary>
/// 报检工单业务逻辑
/// </summary>
[UsedImplicitly]
public class DeviceMainteabceWorkOrderManager : DomainService, IDeviceMainteabceWorkOrderManager, ITransientDependency
{
    private readonly IListDataRepository _listDataRepository;
    private readonly IListDataItemRepository _listDataItemRepository;
    private readonly IDeviceMainteabceWorkOrderRepository _deviceMainteabceWorkOrderRepository;
    private readonly IDeviceMainteabceCodeGenerator _deviceManagementCodeGenerator;
    private readonly IDeviceMainteabceManager _deviceMainteabceManager;
    private readonly IListDataManager _listDataManager;
    private readonly IDeviceAccessoryManager _deviceAccessoryManager;


    public EntityTypeHelper EntityTypeHelper { get; set; }

    public DeviceMainteabceWorkOrderManager(
        IListDataRepository listDatas,
        IListDataItemRepository listDataItems,
        IDeviceMainteabceWorkOrderRepository deviceMainteabceWorkOrders,
        IDeviceMainteabceManager deviceMainteabceManager,
        IDeviceMainteabceCodeGenerator deviceManagementCodeGenerator,
        IListDataManager listDataManager,
        IDeviceAccessoryManager deviceAccessoryManager)
    {

        _listDataRepository = listDatas;
        _listDataItemRepository = listDataItems;
        _deviceMainteabceWorkOrderRepository = deviceMainteabceWorkOrders;
        _deviceMainteabceManager = deviceMainteabceManager;
        _deviceManagementCodeGenerator = deviceManagementCodeGenerator;
        _listDataManager = listDataManager;
        _deviceAccessoryManager = deviceAccessoryManager;
    }

    /// <summary>
    /// Loads the order, where GetAsync throws when the id is unknown. It then queries items
    /// straight from the repository by type name and entity id, without the attachment loading that
    /// GetListDataOfWorkOrder does.
    /// </summary>
    public async Task<List<ListDataItem>> GetListDataItemsAsync(Guid id)
    {
        return await _listDataItemRepository.GetListByBusinessAsync(DeviceMainteabceWorkOrder.FullTypeName, (await _deviceMainteabceWorkOrderRepository.GetAsync(id)).GetEntityId());
    }

    public async Task<ListDataWithDetails> GetListDataAsync(Guid id)
    {
        var order = await _deviceMainteabceWorkOrderRepository.GetAsync(id);
        return await GetListDataOfWorkOrder(order);
    }

    public async Task<ListDataWithDetails> GetListDataAsync(DeviceMainteabceWorkOrder order)
    {
        //查找作业
        return await GetListDataOfWorkOrder(order);
    }

    /// <summary>
    /// Starts from an empty result, so an order without a list returns an empty list object with no
    /// items instead of null.
    /// </summary>
    private async Task<ListDataWithDetails> GetListDataOfWorkOrder(DeviceMainteabceWorkOrder workOrder)
    {
        var listData = new ListDataWithDetails()
        {
            List = new(),
            Items = new List<ListDataItem>()
        };
        var entityId = workOrder.GetEntityId();
        var listDataOfWorkOrder = await _listDataManager.FindAsync(DeviceMainteabceWorkOrder.FullTypeName, entityId);
        if (listDataOfWorkOrder == null)
        {
            return listData;
        }

        var listDataItems = await _listDataManager.FindItemsAsync(listDataOfWorkOrder.Id);
        // Fills each item's Attachments in place, one awaited call per item, before the items are
        // returned.
        foreach (var item in listDataItems)
        {
            item.Attachments = await _listDataManager.GetAttachmentsAsync(item);
        }

        listData.List = listDataOfWorkOrder;
        listData.Items = listDataItems;
        return listData;
    }

    /// <summary>
    /// Works over a snapshot of Details. A detail whose device has no template list is skipped and
    /// gets no work order, so two details with templates produce two orders.
    /// </summary>
    public async Task CreateWorkOrderByDeviceReviewAsync(DeviceMainteabce deviceMainteabce, WorkOrderState initState = WorkOrderState.Ready)
    {
        foreach (var deviceMainteabceDetail in deviceMainteabce.Details.ToList())
        {
            var listData = await _deviceMainteabceManager.GetListDataByDeviceAsync(deviceMainteabceDetail);
            if (listData != null)
            {
                //创建报检工单
                var workOrderTitle = deviceMainteabce.Name + " | " + deviceMainteabceDetail.DeviceName;
                var workOrderCode = await _deviceManagementCodeGenerator.CreatePlanWorkOrderCodeAsync();
                // BeginTime and EndTime are read with .Value, so a maintenance record missing
                // either time throws InvalidOperationException here. No executor is assigned, and
                // null is passed as the executor name.
                var workOrder = new DeviceMainteabceWorkOrder(GuidGenerator.Create(), deviceMainteabce.Id,
                    workOrderCode, workOrderTitle, deviceMainteabce.BeginTime.Value, deviceMainteabce.EndTime.Value,
                    deviceMainteabce.OrganizationUnitId, null, null,
                    deviceMainteabce.SystemTypeId, deviceMainteabce.SystemTypeName, deviceMainteabce.DeviceInstanceModelId, deviceMainteabce.DeviceInstanceModelName,
                    deviceMainteabce.TenantId);
                workOrder.AddDevice(deviceMainteabceDetail.DeviceId, deviceMainteabceDetail.DeviceName,
                    deviceMainteabceDetail.DeviceCode, deviceMainteabceDetail.DevicePosition,
                    deviceMainteabceDetail.DeviceOrganizationUnit);
                // Replaces the Ready state set by the constructor with the caller's initState.
                workOrder.SetState(initState);
                // Saved at once so the order exists before the list and items that reference its
                // entity id are written.
                workOrder = await _deviceMainteabceWorkOrderRepository.InsertAsync(workOrder, true);

                //创建作业表
                var newListData = new ListData(GuidGenerator.Create(), listData.List.Name, listData.List.Description,
                    true, "SOP", DeviceMainteabceWorkOrder.FullTypeName,
                    workOrder.GetEntityId(), null, null, CurrentTenant.Id);
                // The new list is owned by this order through the full type name and GetEntityId,
                // which is how GetListDataOfWorkOrder finds it later.
                newListData = await _listDataRepository.InsertAsync(newListData, true);

                //把模板复制并创建作业表项目
                foreach (var templateDataItem in listData.Items)
                {
                    // Serializes the detail's GetDeviceInfo dictionary to a string. An empty
                    // string is stored if that yields null.
                    var deviceInfo = EntityTypeHelper.GetString(deviceMainteabceDetail.GetDeviceInfo());
                    var group = deviceMainteabceDetail.DeviceName;
                    // With device Pump A and template group Valves, the group becomes Pump A /
                    // Valves. If the template group is already Pump A, it stays Pump A.
                    if (deviceMainteabceDetail.DeviceName != templateDataItem.Group)
                    {
                        group = deviceMainteabceDetail.DeviceName + " / " + templateDataItem.Group;
                    }
                    var newListDataItem = new ListDataItem(GuidGenerator.Create(), newListData.Id,
                        templateDataItem.Name, group, templateDataItem.Description,
                        templateDataItem.EntityTypeName, templateDataItem.EntityId, templateDataItem.Sort,
                        CurrentTenant.Id);
                    newListDataItem.SetProperty("DeviceInfo", deviceInfo ?? "");
                    // Template extra properties are copied after DeviceInfo is set, so a template
                    // key named DeviceInfo replaces the generated value.
                    foreach (var kv in templateDataItem.ExtraProperties)
                    {
                        newListDataItem.SetProperty(kv.Key, kv.Value);
                    }
                    newListDataItem = await _listDataItemRepository.InsertAsync(newListDataItem, true);

                    // The null-conditional count skips items whose Attachments is null as well as
                    // items with no attachments.
                    if (templateDataItem.Attachments?.Count() > 0)
                    {
                        foreach (var att in templateDataItem.Attachments)
                        {
                            await _listDataManager.LinkAttachmentToItemAsync(newListDataItem, att);
                        }
                    }

                    //冗余复制部件附件数据
                    await _deviceAccessoryManager.CopyAsync(templateDataItem.GetEntityId(), newListDataItem.GetEntityId());

                    // A template entry that points at a to-do item retags that existing item with
                    // this order's id and code; the item itself is not copied. Guid.Parse throws
                    // if EntityId is not a Guid.
                    if (templateDataItem.EntityTypeName == typeof(TodoItem).FullName)
                    {
                        var todoItemRepository = LazyServiceProvider.LazyGetRequiredService<ITodoItemRepository>();
                        var todoItem = await todoItemRepository.GetAsync(Guid.Parse(templateDataItem.EntityId));
                        todoItem.SetOrderCode(workOrder.Id.ToString(), workOrder.Code);

                        await todoItemRepository.UpdateAsync(todoItem);
                    }
                    if (templateDataItem.EntityTypeName == typeof(DeviceFaultReview).FullName)
                    {
                        var faultReviewRepository = LazyServiceProvider.LazyGetRequiredService<IDeviceFaultReviewRepository>();
                        var faultReview = await faultReviewRepository.GetAsync(Guid.Parse(templateDataItem.EntityId));
                        // First throws if the evaluation has no execution for the review's device.
                        // The execution keeps its status and completion time and only receives the
                        // new order id and code, which are also stored as extra properties on the
                        // review.
                        var evaluationExecution = faultReview.FaultEvaluation.FaultEvaluationExecutions.First(x => x.EntityId == faultReview.DeviceId);
                        evaluationExecution.Update(workOrder.Id.ToString(), workOrder.Code, evaluationExecution.CorrespondOrderStatus, evaluationExecution.CompleteDateTime);
                        faultReview.SetProperty("WorkOrderId", workOrder.Id.ToString());
                        faultReview.SetProperty("WorkOrderCode", workOrder.Code);
                        await faultReviewRepository.UpdateAsync(faultReview);
                    }
                }
            }
        }
    }
}
