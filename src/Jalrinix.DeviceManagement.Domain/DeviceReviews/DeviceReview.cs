/*
 * Models one device inspection or spot-check as a multi-tenant aggregate. It copies the device's
 * name, code, position and organization unit at creation. Progress is tracked in two separate
 * fields: State for the work itself and AuditState for approval. A new review starts as a draft
 * pending audit, and Publish takes it out of draft and either queues a publish event for auditing
 * or approves it directly. Assigned users, results and audit log entries are collections that both
 * constructors create empty, so the add methods never meet a null collection, and each mutator
 * returns the same instance so calls can be chained.
 */
using Jalrinix.DeviceManagement.Audits;
using Jalrinix.DeviceManagement.DeviceMainteabces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using Volo.Abp;
using Volo.Abp.Auditing;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.EventBus;
using Volo.Abp.MultiTenancy;
using Volo.Abp.Specifications;

namespace Jalrinix.DeviceManagement.DeviceReviews
{
    /// <summary>
    /// 设备巡检&点检
    /// </summary>
    public class DeviceReview:FullAuditedAggregateRoot<Guid>,IMultiTenant
    {   
        /// <summary>
        /// Default sorting
        /// </summary>
        public const string DefaultSorting = "CreationTime desc";
        /// <summary>
        /// Gets full type name
        /// </summary>
        public static string FullTypeName => typeof(DeviceReview).FullName;

        /// <summary>
        /// The parameterless path still creates all three collections; without them AddReviewUser
        /// and AddLogging would throw on a null collection.
        /// </summary>
        private DeviceReview() 
        {
            DeviceReviewUsers = new Collection<DeviceReviewUser>();
            DeviceReviewResults = new Collection<DeviceReviewResult>();
            AuditLoggings = new Collection<DeviceReviewAuditLogging>();
        }
        public DeviceReview(Guid id,
            Guid deviceId, 
            string deviceName, 
            string deviceCode, 
            string? devicePosition, 
            string? deviceOrganizationUnit,
            DeviceReviewState state = DeviceReviewState.NotBegin,
            Guid? tenantId = null) :base(id)
        {
            DeviceId = deviceId;
            DeviceName = deviceName;
            DeviceCode = deviceCode;
            DevicePosition = devicePosition;
            DeviceOrganizationUnit = deviceOrganizationUnit;
            State = state;
            // Every newly constructed review is a draft pending audit, whatever state argument is
            // passed; only Publish clears IsDraft.
            IsDraft = true;
            AuditState = AuditState.Pending;
            TenantId = tenantId;

            DeviceReviewUsers = new Collection<DeviceReviewUser>();
            DeviceReviewResults = new Collection<DeviceReviewResult>();
            AuditLoggings = new Collection<DeviceReviewAuditLogging>();
        }

        public virtual Guid DeviceId { get; private set; }
        public virtual string DeviceName { get; private set; }
        public virtual string DeviceCode { get; private set; }
        public virtual string? DevicePosition { get; private set; }
        public virtual string? DeviceOrganizationUnit { get; private set; }
        /// <summary>
        /// 审核状态
        /// </summary>
        public virtual AuditState AuditState { get; private set; }
        /// <summary>
        /// 审核通过后的设备保养ID记录
        /// </summary>
        public virtual Guid? DeviceMainteabceId { get; set; }
        public virtual DeviceReview SetAuditState(AuditState auditState)
        {
            AuditState = auditState;
            return this;
        }
        public virtual DeviceReview SetDeviceMainteabceId(Guid? deviceMainteabceId)
        {
            DeviceMainteabceId = deviceMainteabceId;
            return this;
        }
        /// <summary>
        /// 是否是草稿
        /// </summary>
        public virtual bool IsDraft { get; set; }
        /// <summary>
        /// With needAudit true, AuditState stays Pending and a DeviceReviewPublishEventData local
        /// event is queued on the aggregate; with needAudit false, the review is marked Approved
        /// and no event is raised, so handlers of the publish event never run.
        /// </summary>
        public virtual DeviceReview Publish(bool needAudit=true)
        {
            IsDraft = false;
            AuditState = needAudit?AuditState.Pending:AuditState.Approved;
            if (needAudit)
            {
                AddLocalEvent(new DeviceReviewPublishEventData { Entity = this });
            }
            return this;
        }
        /// <summary>
        /// 状态
        /// </summary>
        public virtual DeviceReviewState State { get; private set; }
        /// <summary>
        /// Changes only the work state; AuditState and IsDraft are untouched and no transition
        /// order is enforced.
        /// </summary>
        public virtual DeviceReview SetState(DeviceReviewState state)
        {
            State = state;
            return this;
        }
        /// <summary>
        /// 开始时间
        /// </summary>
        public virtual DateTime? BeginTime { get; set; }
        /// <summary>
        /// 结束时间
        /// </summary>
        public virtual DateTime? EndTime { get; set; }
        /// <summary>
        /// Both times are overwritten together, so passing null for one clears it; nothing checks
        /// that the begin time precedes the end time.
        /// </summary>
        public virtual DeviceReview SetReviewTime(DateTime? beginTime,DateTime? endTime) 
        {
            BeginTime = beginTime;
            EndTime = endTime;
            return this;
        }
        /// <summary>
        /// 租户ID
        /// </summary>
        public virtual Guid? TenantId { get; private set; }
        public ICollection<DeviceReviewUser> DeviceReviewUsers { get; set; }
        
        /// <summary>
        /// 添加人员
        /// </summary>
        /// <param name="userId">人员Id</param>
        /// <param name="userName">人员Name</param>
        /// <returns></returns>
        public virtual DeviceReview AddReviewUser(Guid userId,string? userName)
        {
            // Deduplicates by UserId, so adding the same user twice keeps the first entry and its
            // original name. The new entry takes this review's Id, so Id must already be set.
            if(!DeviceReviewUsers.Any(x => x.UserId == userId))
            {
                DeviceReviewUsers.Add(new DeviceReviewUser(userId,Id,userName));
            }
            return this;
        }
        public virtual DeviceReview SetDeviceReviewUsers(List<DeviceReviewUser> deviceReviewUsers)
        {
            // Replaces the collection reference outright, with no duplicate check, unlike
            // AddReviewUser.
            DeviceReviewUsers = deviceReviewUsers;
            return this;
        }
        public ICollection<DeviceReviewResult> DeviceReviewResults { get; private set; }
        /// <summary>
        /// 审核日志记录
        /// </summary>
        public ICollection<DeviceReviewAuditLogging> AuditLoggings { get; private set; }
        /// <summary>
        /// 添加日志
        /// </summary>
        /// <param name="logging"></param>
        /// <returns></returns>
        public virtual DeviceReview AddLogging(DeviceReviewAuditLogging logging)
        {
            // Appends with no deduplication; DeviceReviewManager calls this to record each approve
            // or reject decision that has a user id.
            AuditLoggings.Add(logging);
            return this;
        }
    }

    
}
