/*
 * Aggregate root for a tenant-scoped job type. It holds identity fields, audit state, trigger and
 * time data, and four child collections: device details, records, articles and SOP entries. Each
 * fluent setter assigns one field or a pair and returns the same instance, so calls can be
 * chained. Trigger result, cycle pattern and workflow instance ID are stored in the ABP
 * extra-properties dictionary and read back as strings. Add methods skip an entry whose key
 * already exists, and remove methods drop every matching entry, so repeating either call leaves
 * the collections unchanged.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Jalrinix.AbpExtensions.Core.EntityExtensions;
using Jalrinix.AbpExtensions.Core.TaskSchedules;
using Jalrinix.DeviceManagement.Audits;
using Jalrinix.ExtendPropertyManagement;
using JetBrains.Annotations;
using Volo.Abp;
using Volo.Abp.Data;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace Jalrinix.DeviceManagement.DeviceMainteabces;

/// <summary>
/// 作业类型
/// </summary>
public class DeviceMainteabce : FullAuditedAggregateRoot<Guid>, IMultiTenant
{
    /// <summary>
    /// Extra-property key under which SetTriggerId stores the trigger result; any reader must use
    /// the same key.
    /// </summary>
    public const string TriggerResultKey = "TriggerResult";

    public static string FullTypeName => typeof(DeviceMainteabce).FullName;

    /// <summary>
    /// 私有的默认构造函数, 为了保持聚合的规范性，请使用当前类构造函数的API
    /// </summary>
    private DeviceMainteabce()
    {
        // The private constructor also sets AuditState and creates empty collections, so an
        // instance built without the public constructor never has null Articles, Records, Details
        // or Sops.
        AuditState = AuditState.Uninitiated;

        Articles = new Collection<DeviceMainteabceArticle>();
        DeviceMainteabceRecords = new Collection<DeviceMainteabceRecord>();
        Details = new Collection<DeviceMainteabceDetail>();
        Sops = new Collection<DeviceMainteabceSop>();
    }

    /// <summary>
    /// 一般构造函数, 为了保持聚合的规范性，请使用当前类构造函数的API
    /// </summary>
    /// <param name="id"></param>
    /// <param name="code"></param>
    /// <param name="name"></param>
    /// <param name="level"></param>
    /// <param name="organizationUnitId"></param>
    /// <param name="type"></param>
    /// <param name="deviceReviewId"></param>
    /// <param name="timeStrategyId"></param>
    /// <param name="description"></param>
    /// <param name="systemTypeId"></param>
    /// <param name="systemTypeName"></param>
    /// <param name="deviceInstanceModelId"></param>
    /// <param name="deviceInstanceModelName"></param>
    /// <param name="tenantId"></param>
    public DeviceMainteabce(
        Guid id,
        string code,
        string name,
        int level,
        Guid? organizationUnitId = null,
        DeviceMainteabceType type = DeviceMainteabceType.Standard,
        Guid? deviceReviewId = null,
        Guid? timeStrategyId = null,
        string description = null,
        Guid? systemTypeId = null,
        string systemTypeName = null,
        Guid? deviceInstanceModelId = null,
        string deviceInstanceModelName = null,
        
        Guid? tenantId = null
    ) : base(id)
    {
        Code = code;
        Name = name;
        Level = level;
        // New job types always start Uninitiated. In this class, only SetAuditState changes the
        // state afterwards.
        AuditState = AuditState.Uninitiated;

        Type = type;
        DeviceReviewId = deviceReviewId;
        TimeStrategyId = timeStrategyId;
        // TenantId has a private setter and no setter method, so the tenant chosen here cannot
        // change later.
        TenantId = tenantId;

        OrganizationUnitId = organizationUnitId;
        Description = description;
        SystemTypeId = systemTypeId;
        SystemTypeName = systemTypeName;
        DeviceInstanceModelId = deviceInstanceModelId;
        DeviceInstanceModelName = deviceInstanceModelName;

        // All four collections start empty; children enter through the Add methods or the
        // collection setters.
        Articles = new Collection<DeviceMainteabceArticle>();
        DeviceMainteabceRecords = new Collection<DeviceMainteabceRecord>();
        Details = new Collection<DeviceMainteabceDetail>();
        Sops = new Collection<DeviceMainteabceSop>();
    }

    public Guid? TenantId { get; private set; }

    /// <summary>
    /// Unlike Name, Code has a public setter and can be changed directly.
    /// </summary>
    public string Code { get; set; }

    /// <summary>
    /// 作业名
    /// </summary>
    public virtual string Name { get; private set; }

    /// <summary>
    /// 描述
    /// </summary>
    public virtual string Description { get; set; }


    /// <summary>
    /// 设置作业名
    /// </summary>
    /// <param name="value"></param>
    public virtual DeviceMainteabce SetName([NotNull] string value)
    {
        // [NotNull] is only an annotation for analysers; a null value is still assigned.
        Name = value;
        return this;
    }


    public virtual string TriggerId { get; private set; }

    public virtual DeviceMainteabce SetTriggerId(string value,string triggerResult)
    {
        // TriggerId becomes a property, while the result goes into extra properties under
        // TriggerResultKey; both are written on every call.
        TriggerId = value;
        this.SetProperty(TriggerResultKey,triggerResult);
        return this;
    }

    public DateTime? TriggerTime { get; private set; }
    //用于获取下次触发时间
    public DeviceMainteabce SetTriggerTime(DateTime? triggerTime)
    {
        // Null is accepted and clears the stored time.
        TriggerTime = triggerTime;
        return this;
    }
    /// <summary>
    /// 审核状态
    /// </summary>
    public virtual AuditState AuditState { get; private set; }

    public virtual DeviceMainteabce SetAuditState(AuditState auditResult)
    {
        // Any state may be assigned from any other; no transition order is checked here.
        AuditState = auditResult;
        return this;
    }

    /// <summary>
    /// 作业设备评审ID
    /// </summary>
    public virtual Guid? DeviceReviewId { get; set; }
    /// <summary>
    /// 时间策略
    /// </summary>
    public virtual Guid? TimeStrategyId { get; private set; }

    public virtual DeviceMainteabce SetTimeStrategyId(Guid? timeStrategyId = null)
    {
        // Calling with no argument sets the strategy link to null.
        TimeStrategyId = timeStrategyId;
        return this;
    }

    public virtual DeviceMainteabce SetCyclePattern(TimeStrategyPattern timeStrategy)
    {
        // Stores the enum member's name as text; GetCyclePattern returns that string, not the
        // enum.
        this.SetProperty("CyclePattern", timeStrategy.ToString());
        return this;
    }

    public virtual string GetCyclePattern()
    {
        // The null-conditional returns null when no pattern was ever set.
        return this.GetProperty("CyclePattern")?.ToString();
    }

    /// <summary>
    /// 层级
    /// </summary>
    public virtual int Level { get; private set; }

    /// <summary>
    /// 作业类型
    /// </summary>
    public virtual DeviceMainteabceType Type { get; private set; }

    public virtual DeviceMainteabce SetType(DeviceMainteabceType type)
    {
        Type = type;
        return this;
    }

    public virtual DateTime? BeginTime { get; private set; }

    public virtual DateTime? EndTime { get; private set; }

    public virtual DeviceMainteabce SetTimes(DateTime beginTime,
        DateTime endTime)
    {
        // Both parameters are non-nullable, so this method cannot clear the times. The two values
        // are stored as given, without being compared or ordered.
        BeginTime = beginTime;
        EndTime = endTime;

        return this;
    }

    /// <summary>
    /// 机构ID
    /// </summary>
    public virtual Guid? OrganizationUnitId { get; private set; }

    public virtual DeviceMainteabce SetOrganizationUnitId(Guid? organizationUnitId = null)
    {
        // Calling with no argument sets the organization unit to null.
        OrganizationUnitId = organizationUnitId;
        return this;
    }

    /// <summary>
    /// 系统类型ID
    /// </summary>
    public virtual Guid? SystemTypeId { get; set; }

    /// <summary>
    /// 系统类型名称
    /// </summary>
    public virtual string SystemTypeName { get; set; }

    /// <summary>
    /// 设备型号ID
    /// </summary>
    public virtual Guid? DeviceInstanceModelId { get; set; }

    /// <summary>
    /// 设备型号名称
    /// </summary>
    public virtual string DeviceInstanceModelName { get; set; }

    /// <summary>
    /// 作业类型分组ID
    /// </summary>
    public virtual Guid? DeviceMainteabceGroupId { get; private set; }


    /// <summary>
    /// 作业类型分组名称
    /// </summary>
    public virtual string DeviceMainteabceGroupName { get; private set; }

    /// <summary>
    /// 设置作业类型分组
    /// </summary>
    /// <param name="deviceMainteabceGroupId"></param>
    /// <param name="deviceMainteabceGroupName"></param>
    /// <returns></returns>
    public virtual DeviceMainteabce SetDeviceMainteabceGroup(
        Guid? deviceMainteabceGroupId, string deviceMainteabceGroupName)
    {
        // Id and name are set together so the stored name follows the id; pass nulls to clear
        // both.
        DeviceMainteabceGroupId = deviceMainteabceGroupId;
        DeviceMainteabceGroupName = deviceMainteabceGroupName;

        return this;
    }

    public virtual DeviceMainteabce SetWorkFlowInstanceId(string id)
    {
        // Kept in extra properties; GetWorkFlowInstanceId reads the same key back as a string, or
        // null when unset.
        this.SetProperty("WorkFlowInstanceId",id);
        return this;
    }

    public virtual string GetWorkFlowInstanceId()
    {
        return this.GetProperty("WorkFlowInstanceId")?.ToString();
    }

    #region 作业设备清单 DeviceMainteabceDetail

    public ICollection<DeviceMainteabceDetail> Details { get; set; }
    
    public virtual DeviceMainteabce SetDeviceMainteabceDetails(
        List<DeviceMainteabceDetail> deviceMainteabceDetails)
    {
        // Replaces the whole collection with the given list as is, so duplicate DeviceIds that
        // AddDetail would reject can enter here.
        Details = deviceMainteabceDetails;
        return this;
    }

    public virtual DeviceMainteabce AddDetail(DeviceMainteabceDetail detail)
    {
        // Duplicates are detected by DeviceId, not by detail Id. A second detail for a device
        // already listed is silently skipped and the method still returns this.
        if (Details.Any(x => x.DeviceId == detail.DeviceId))
        {
            return this;
        }

        Details.Add(detail);

        return this;
    }

    public virtual DeviceMainteabce RemoveDetailById(Guid id)
    {
        // Removes by detail Id; an unknown id removes nothing and raises no error.
        Details.RemoveAll(t => t.Id == id);
        return this;
    }

    #endregion

    #region 作业记录

    /// <summary>
    /// This collection has a public setter and no methods of its own in this class.
    /// </summary>
    public ICollection<DeviceMainteabceRecord> DeviceMainteabceRecords { get; set; }

    #endregion

    /// <summary>
    /// 作业项
    /// </summary>
    public virtual ICollection<DeviceMainteabceArticle> Articles { get; private set; }

    public virtual DeviceMainteabce AddArticle(Guid articleId, string articleTitle)
    {
        // An ArticleId already present is ignored, which matches DeviceMainteabceArticle's
        // composite key of this Id and ArticleId.
        if (Articles.Any(x => x.ArticleId == articleId))
        {
            return this;
        }

        // The child receives this aggregate's Id as its parent key.
        Articles.Add(new DeviceMainteabceArticle(Id, articleId, articleTitle));

        return this;
    }

    public virtual DeviceMainteabce RemoveArticle(Guid articleId)
    {
        Articles.RemoveAll(x => x.ArticleId == articleId);

        return this;
    }

    /// <summary>
    /// SOP列表
    /// </summary>
    public virtual ICollection<DeviceMainteabceSop> Sops { get; private set; }

    public virtual DeviceMainteabce AddSop(Guid sopListId, Guid sopListItemId)
    {
        // A SOP entry is unique by its pair of list and item ids, so the same item under a
        // different list is still added.
        if (Sops.Any(x => x.SopListId == sopListId && x.SopListItemId == sopListItemId))
        {
            return this;
        }

        Sops.Add(new DeviceMainteabceSop(Id, sopListId, sopListItemId));

        return this;
    }

    public virtual DeviceMainteabce RemoveSop(Guid sopListId, Guid sopListItemId)
    {
        // Only entries matching both ids are removed; a missing pair changes nothing.
        Sops.RemoveAll(x => x.SopListId == sopListId && x.SopListItemId == sopListItemId);

        return this;
    }
}
