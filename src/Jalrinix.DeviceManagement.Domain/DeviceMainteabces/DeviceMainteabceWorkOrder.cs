/*
 * Represents one maintenance work order as a multi-tenant, fully audited aggregate. It holds the
 * order's code, schedule, state, executor, linked articles, devices, teamworkers and workflow
 * identifiers. Each mutator returns the same instance, so calls can be chained. Both constructors
 * create the child collections empty, and AddArticle and AddDevice keep those collections free of
 * duplicate ids. The order's identity is also exposed as a one-entry dictionary under the
 * WorkOrderId key and as a string built from it; records tied to this order are looked up by this
 * type's full name plus that string.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Jalrinix.AbpExtensions.Core.EntityExtensions;
using Jalrinix.DeviceManagement.Audits;
using Jalrinix.Utility.BeginEndTime;
using JetBrains.Annotations;
using Volo.Abp;
using Volo.Abp.Auditing;
using Volo.Abp.Data;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;
using Volo.Abp.Guids;
namespace Jalrinix.DeviceManagement.DeviceMainteabces;

[UsedImplicitly]
public class DeviceMainteabceWorkOrder : FullAuditedAggregateRoot<Guid>, IMultiTenant, IHasExtraEntityId, IHasRealBeginEndTime
{
    /// <summary>
    /// Dictionary key under which GetEntityIdType publishes the order's Id and GetIdFromEntityId
    /// reads it back, so both sides must use this same key.
    /// </summary>
    public const string EntityIdWorkOrderIdField = "WorkOrderId";

    /// <summary>
    /// Type name that the manager uses as the owner type when it stores and looks up work lists
    /// belonging to an order.
    /// </summary>
    public static string FullTypeName => typeof(DeviceMainteabceWorkOrder).FullName;
    /// <summary>
    /// Builds the order's string key by passing the one-entry dictionary from GetEntityIdType to
    /// EntityTypeHelper.GetString.
    /// </summary>
    public string GetEntityId()
    {
        return EntityTypeHelper.GetString(GetEntityIdType());
    }

    public Dictionary<string, object> GetEntityIdType()
    {
        return new Dictionary<string, object>
        {
            { EntityIdWorkOrderIdField, Id }
        };
    }

    /// <summary>
    /// Parses the WorkOrderId entry. A null value or unparsable text yields Guid.Empty, while a
    /// dictionary without that key throws KeyNotFoundException from the indexer.
    /// </summary>
    public Guid GetIdFromEntityId(Dictionary<string, object> entityId)
    {
        Guid.TryParse(entityId[EntityIdWorkOrderIdField]?.ToString(), out var id);
        return id;
    }

    /// <summary>
    /// Creates all four child collections so that an instance built for loading starts with empty
    /// collections rather than null ones.
    /// </summary>
    private DeviceMainteabceWorkOrder()
    {
        /* This constructor is for deserialization / ORM purpose */
        Articles = new Collection<DeviceMainteabceWorkOrderArticle>();
        AuditRecords = new Collection<DeviceMainteabceWorkOrderAuditRecord>();
        Devices = new Collection<DeviceMainteabceWorkOrderDevice>();        
        DeviceMainteabceWorkOrderTeamworkers = new Collection<DeviceMainteabceWorkOrderTeamworker>();
    }

    public DeviceMainteabceWorkOrder(
        Guid id,
        Guid deviceMainteabceId,
        string code,
        string workOrderName,
        DateTime beginTime,
        DateTime endTime,
        Guid? organizationUnitId = null,
        Guid? executor = null,
        string executorName = "",
        Guid? systemTypeId = null,
        string systemTypeName = null,
        Guid? deviceInstanceModelId = null,
        string deviceInstanceModelName = null,
        Guid? tenantId = null) : base(id)
    {

        // Rejects a schedule whose begin is later than its end. Equal times are allowed, so 08:00
        // to 08:00 passes.
        if (beginTime > endTime)
        {
            throw new ArgumentException("开始时间不得大于结束时间");
        }
        
        Code = code;
        BeginTime = beginTime;
        EndTime = endTime;
        DeviceMainteabceId = deviceMainteabceId;
        WorkOrderName = workOrderName;
        OrganizationUnitId = organizationUnitId;
        Executor = executor;
        ExecutorName = executorName;
        SystemTypeId = systemTypeId;
        SystemTypeName = systemTypeName;
        DeviceInstanceModelId = deviceInstanceModelId;
        DeviceInstanceModelName = deviceInstanceModelName;
        TenantId = tenantId;
        // Every new order starts as Ready. The manager can change this right after construction
        // through SetState.
        State = WorkOrderState.Ready;
        Articles = new Collection<DeviceMainteabceWorkOrderArticle>();
        AuditRecords = new Collection<DeviceMainteabceWorkOrderAuditRecord>();
        DeviceMainteabceWorkOrderTeamworkers = new Collection<DeviceMainteabceWorkOrderTeamworker>();
        Devices = new Collection<DeviceMainteabceWorkOrderDevice>();
    }

    public virtual string Code { get; private set; }

    public virtual DeviceMainteabceWorkOrder SetCode(string code)
    {
        Code = code;
        return this;
    }

    /// <summary>
    /// 关联的报检标识
    /// </summary>
    public virtual Guid DeviceMainteabceId { get; private set; }

    /// <summary>
    /// 关联的报检
    /// </summary>
    public virtual DeviceMainteabce Mainteabce { get; set; }

    /// <summary>
    /// 工单状态
    /// </summary>
    public virtual WorkOrderState State { get; private set; }

    /// <summary>
    /// 审核状态
    /// </summary>
    public virtual AuditState? AuditState { get; private set; }

    public virtual DeviceMainteabceWorkOrder SetAuditState(AuditState? auditState)
    {
        AuditState = auditState;
        return this;
    }

    /// <summary>
    /// 操作状态
    /// </summary>
    public virtual WorkOrderActionState? ActionState { get; set; }

    public virtual DeviceMainteabceWorkOrder SetActionState(WorkOrderActionState workOrderActionState)
    {
        ActionState = workOrderActionState;
        return this;
    }


    public virtual DeviceMainteabceWorkOrder SetState(WorkOrderState state)
    {
        State = state;
        return this;
    }

    /// <summary>
    /// 工单执行人
    /// </summary>
    public virtual Guid? Executor { get; private set; }

    public virtual string ExecutorName { get; private set; }

    /// <summary>
    /// Assigns the executor and queues a local event carrying this order and the sendSelf flag. ABP
    /// publishes local events of an aggregate when it is saved, so the notification follows
    /// persistence of the change.
    /// </summary>
    public virtual DeviceMainteabceWorkOrder SetExecutor(Guid executor, string executorName, bool sendSelf = false)
    {
        Executor = executor;
        ExecutorName = executorName;
        // 执行推送
        AddLocalEvent(new DeviceMainteabceWorkOrderSendUserEventData(this, sendSelf));
        return this;
    }

    public virtual ICollection<DeviceMainteabceWorkOrderTeamworker> DeviceMainteabceWorkOrderTeamworkers { get; private set; }

    /// <summary>
    /// Swaps in the given list as the whole teamworker collection instead of merging, so
    /// teamworkers that are not in the list are dropped.
    /// </summary>
    public virtual DeviceMainteabceWorkOrder SetWorkOrderTeamworker(List<DeviceMainteabceWorkOrderTeamworker> workOrderTeamworkers)
    {
        DeviceMainteabceWorkOrderTeamworkers = workOrderTeamworkers;
        return this;
    }


    /// <summary>
    /// 工单名称
    /// </summary>
    public virtual string WorkOrderName { get; private set; }

    public virtual DateTime BeginTime { get; private set; }

    public virtual DateTime EndTime { get; private set; }

    /// <summary>
    /// 设置任务时间
    /// </summary>
    public virtual DeviceMainteabceWorkOrder SetTaskDuration(
    DateTime beginTime,
    DateTime endTime)
    {
        // Uses the same ordering rule as the constructor: begin may equal end but may not exceed
        // it. If the check fails, neither time is changed.
        if (beginTime > endTime)
        {
            throw new ArgumentException("开始时间不得大于结束时间");
        }
        BeginTime = beginTime;
        EndTime = endTime;
        return this;
    }

    /// <summary>
    /// 工单说明
    /// </summary>
    public virtual string Remark { get; private set; }

    public virtual DeviceMainteabceWorkOrder SetRemark(string value)
    {
        Remark = value;
        return this;
    }

    /// <summary>
    /// 租户标识
    /// </summary>
    public virtual Guid? TenantId { get; private set; }

    /// <summary>
    /// 文档关联
    /// </summary>
    public virtual ICollection<DeviceMainteabceWorkOrderArticle> Articles { get; private set; }

    /// <summary>
    /// Adds a link only when no existing entry has the same ArticleId, so repeated calls do
    /// nothing. The title of an article that is already linked is not updated.
    /// </summary>
    public virtual DeviceMainteabceWorkOrder AddArticle(Guid articleId, string articleTitle)
    {
        if (Articles.Any(x => x.ArticleId == articleId) == false)
        {
            Articles.Add(new DeviceMainteabceWorkOrderArticle(Id, articleId, articleTitle));
        }

        return this;
    }

    /// <summary>
    /// Removes every link with this ArticleId. An id that is not linked leaves the collection
    /// unchanged.
    /// </summary>
    public virtual DeviceMainteabceWorkOrder RemoveArticle(Guid articleId)
    {
        Articles.RemoveAll(x => x.ArticleId == articleId);
        return this;
    }

    /// <summary>
    /// 操作记录
    /// </summary>
    public virtual ICollection<DeviceMainteabceWorkOrderAuditRecord> AuditRecords { get; private set; }

    /// <summary>
    /// 包含的设备
    /// </summary>
    public virtual ICollection<DeviceMainteabceWorkOrderDevice> Devices { get; private set; }

    /// <summary>
    /// Adds the device only when its DeviceId is not already present. A second call with the same
    /// id keeps the first entry's name, code, position and unit.
    /// </summary>
    public virtual DeviceMainteabceWorkOrder AddDevice(Guid deviceId, string deviceName = null, string deviceCode = null, 
        string devicePosition = null, string deviceOrganizationUnit = null)
    {
        if (Devices.Any(x => x.DeviceId == deviceId) == false)
        {
            Devices.Add(new DeviceMainteabceWorkOrderDevice(Id, deviceId, deviceName, deviceCode, devicePosition, deviceOrganizationUnit));
        }

        return this;
    }

    /// <summary>
    /// Removes every device entry that has this DeviceId.
    /// </summary>
    public virtual DeviceMainteabceWorkOrder RemoveDevice(Guid deviceId)
    {
        Devices.RemoveAll(x => x.DeviceId == deviceId);
        return this;
    }

    public virtual Guid? SystemTypeId { get; set; }
    public virtual string SystemTypeName { get; set; }
    public virtual Guid? DeviceInstanceModelId { get; set; }
    public virtual string DeviceInstanceModelName { get; set; }

    /// <summary>
    /// 机构
    /// </summary>
    public virtual Guid? OrganizationUnitId { get; set; }

    /// <summary>
    /// 实际开始时间
    /// </summary>
    public virtual DateTime? RealBeginTime { get; private set; }

    /// <summary>
    /// 实际结束时间
    /// </summary>
    public virtual DateTime? RealEndTime { get; private set; }

    /// <summary>
    /// Stores the actual start as given, without checking it against RealEndTime or the planned
    /// times.
    /// </summary>
    public virtual DeviceMainteabceWorkOrder SetRealBeginTime(DateTime realBeginTime)
    {
        RealBeginTime = realBeginTime;
        return this;
    }

    public virtual DeviceMainteabceWorkOrder SetRealEndTime(DateTime realEndTime)
    {
        RealEndTime = realEndTime;
        return this;
    }

    /// <summary>
    /// 任务包的标识
    /// </summary>
    public virtual Guid? PackageId { get; private set; }

    public virtual DeviceMainteabceWorkOrder SetPackageId(Guid packageId)
    {
        PackageId = packageId;
        return this;
    }

    /// <summary>
    /// 工作流实例标识
    /// </summary>
    public Guid? WorkflowInstanceId { get; set; }

    /// <summary>
    /// 工作流模板标识
    /// </summary>
    [StringLength(200)]
    public string WorkflowTemplateId { get; private set; }

    /// <summary>
    /// 工作流模板实例标识
    /// </summary>
    [StringLength(200)]
    public string WorkflowTemplateInstanceId { get; private set; }

    /// <summary>
    /// Sets both workflow template identifiers together. The StringLength(200) attributes on the
    /// properties limit each value to 200 characters when validated.
    /// </summary>
    public DeviceMainteabceWorkOrder SetWorkflowTemplate(string workflowTemplateId, string workflowTemplateInstanceId)
    {
        WorkflowTemplateId = workflowTemplateId;
        WorkflowTemplateInstanceId = workflowTemplateInstanceId;
        return this;
    }

    /// <summary>
    /// 作业表的标识
    /// </summary>
    public virtual DeviceMainteabceWorkOrder SetWorkListId(Guid workListId)
    {
        // Keeps the work list id in the aggregate's extra properties under the WorkListId key
        // instead of in a mapped property.
        this.SetProperty("WorkListId", workListId);
        return this;
    }

    /// <summary>
    /// 作业表的标识
    /// </summary>
    public virtual string GetWorkListId()
    {
        // Returns the stored value as text, or null when WorkListId was never set.
        return this.GetProperty("WorkListId")?.ToString();
    }
}
