/*
 * Holds one tenant's maintenance plan: a named time window, a publish flag, a workflow state and
 * instance id, and the plan-device rows it owns. AddDevice and RemoveDevice change DeviceAmount
 * together with the collection. Nothing here recomputes the count from Devices, so rows added or
 * removed any other way leave it stale. Each setter returns the plan, so calls can be chained.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Volo.Abp.Data;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace Jalrinix.DeviceManagement.DeviceMainteabces.DeviceMainteabcePlans
{
    /// <summary>
    /// 设备保养计划表
    /// </summary>
    public class DeviceMainteabcePlan : FullAuditedAggregateRoot<Guid>, IMultiTenant
    {
        /// <summary>
        /// Starts Devices empty so the collection is never null, even when the public constructor
        /// is not used.
        /// </summary>
        private DeviceMainteabcePlan() { Devices = new Collection<DeviceMainteabcePlanDevice>(); }
        public DeviceMainteabcePlan(Guid id, string name, DateTime beginTime, DateTime endTime,
            bool? isIntegralMaintenance = true, string partlyMaintenanceRemark = null, Guid? tenantId = null)
        {
            Id = id;
            TenantId = tenantId;
            Name = name;
            BeginTime = beginTime;
            EndTime = endTime;
            IsIntegralMaintenance = isIntegralMaintenance;
            PartlyMaintenanceRemark = partlyMaintenanceRemark;

            // A new plan has no devices and a DeviceAmount of 0. State is not assigned here, so it
            // keeps the enum's default until SetState or Publish sets it.
            Devices = new Collection<DeviceMainteabcePlanDevice>();
        }
        /// <summary>
        /// 租户 ID
        /// </summary>
        public virtual Guid? TenantId { get; set; }
        /// <summary>
        /// 保养计划名称
        /// </summary>
        public virtual string Name { get; set; }
        /// <summary>
        /// 是否整体保养
        /// </summary>
        public virtual bool? IsIntegralMaintenance { get; set; }
        /// <summary>
        /// 部分保养备注
        /// </summary>
        public virtual string PartlyMaintenanceRemark { get; set; }
        /// <summary>
        /// 是否发布
        /// </summary>
        public virtual bool IsPublish { get; private set; }

        /// <summary>
        /// Marks the plan published and moves State straight to FlowCompleted in one call. The
        /// current state is not checked first.
        /// </summary>
        public virtual DeviceMainteabcePlan Publish()
        {
            IsPublish = true;
            SetState(DeviceMainteabcePlanState.FlowCompleted);
            return this;
        }
        /// <summary>
        /// 状态 1，(流程未发起)流程未开始,2,(流程已发起)流程执行中，3(流程取消),4(流程驳回),5(流程完成)
        /// </summary>
        public virtual DeviceMainteabcePlanState State { get; private set; }
        public virtual DeviceMainteabcePlan SetState(DeviceMainteabcePlanState state)
        {
            State = state;
            return this;
        }
        /// <summary>
        /// 流程实例Id
        /// </summary>
        public virtual Guid? WorkFlowInstanceId { get; private set; }
        public virtual DeviceMainteabcePlan SetWorkFlowInstanceId(Guid? workFlowInstanceId)
        {
            WorkFlowInstanceId = workFlowInstanceId;
            return this;
        }
        /// <summary>
        /// 开始时间
        /// </summary>
        public virtual DateTime BeginTime { get; private set; }
        /// <summary>
        /// 截止时间
        /// </summary>
        public virtual DateTime EndTime { get; private set; }
        /// <summary>
        /// Neither setter checks BeginTime against EndTime, so either can be called alone and leave
        /// the window reversed.
        /// </summary>
        public virtual DeviceMainteabcePlan SetBeginTime(DateTime beginTime)
        {
            BeginTime = beginTime;
            return this;
        }
        public virtual DeviceMainteabcePlan SetEndTime(DateTime endTime)
        {
            EndTime = endTime;
            return this;
        }
        /// <summary>
        /// 设备台数
        /// </summary>
        public virtual int DeviceAmount { get; private set; }
        /// <summary>
        /// Owned plan-device rows. AddDevice tells them apart by DeviceCode, while RemoveDevice
        /// finds them by DeviceId.
        /// </summary>
        public virtual ICollection<DeviceMainteabcePlanDevice> Devices { get; private set; }
        public virtual DeviceMainteabcePlan AddDevice(Guid planDeviceId, Guid? deviceId,
            string deviceName, string deviceCode,
            Guid? manageOrganizationUnitId, string placeOfStorage, string workCenter,
            bool isMainteabce, Guid? reviewDeviceId, string remark)
        {
            // Duplicates are judged by DeviceCode. A call with a code already present is ignored
            // and DeviceAmount stays the same; this includes a second null code.
            if (!Devices.Any(x => x.DeviceCode == deviceCode))
            {
                // The child receives this plan's Id and current Name as copies, so renaming the
                // plan later does not change rows already added.
                Devices.Add(new DeviceMainteabcePlanDevice(planDeviceId, deviceId, Id, Name, deviceName, deviceCode,
                    manageOrganizationUnitId, placeOfStorage, workCenter, isMainteabce, reviewDeviceId, remark));
                DeviceAmount++;
            }
            return this;
        }
        public virtual DeviceMainteabcePlan UpdateDevice(Guid? deviceId, string deviceName, string deviceCode,
            Guid? manageOrganizationUnitId, string placeOfStorage, string workCenter,
            bool isMainteabce, string remark)
        {
            // Rows are matched on DeviceCode, so this method cannot change a row's code, and
            // reviewDeviceId is left as it was. If nothing matches, nothing changes.
            var temp = Devices.FirstOrDefault(x => x.DeviceCode == deviceCode);
            if (temp != null)
            {
                temp.DeviceId = deviceId;
                temp.DeviceName = deviceName;
                temp.DeviceCode = deviceCode;
                temp.ManageOrganizationUnitId = manageOrganizationUnitId;
                temp.PlaceOfStorage = placeOfStorage;
                temp.WorkCenter = workCenter;
                temp.IsMainteabce = isMainteabce;
                temp.Remark = remark;
            }
            return this;
        }
        public virtual DeviceMainteabcePlan RemoveDevice(Guid deviceId)
        {
            // Removes every row whose DeviceId equals deviceId and subtracts the number removed.
            // For example, two rows with the same DeviceId but different codes are both removed,
            // and DeviceAmount drops by 2. Rows with a null DeviceId never match.
            DeviceAmount -= Devices.RemoveAll(x => x.DeviceId == deviceId).Count;
            return this;
        }
    }
}
