/*
 * Represents one device inside a maintenance plan. It keeps copies of the plan's Id and name, plus
 * the device's identity, location, work center and maintenance flag. The owning plan creates it in
 * AddDevice and edits it through the public setters in UpdateDevice. DeviceReviewId can change
 * only through SetReview, while State has both a public setter and SetState. ExtraProperties holds
 * any additional values attached to the row.
 */
using System;
using Volo.Abp.Data;
using Volo.Abp.Domain.Entities;

namespace Jalrinix.DeviceManagement.DeviceMainteabces.DeviceMainteabcePlans
{
    /// <summary>
    /// 设备保养计划设备表
    /// </summary>
    public class DeviceMainteabcePlanDevice : Entity<Guid>, IHasExtraProperties
    {
        private DeviceMainteabcePlanDevice() { }
        public DeviceMainteabcePlanDevice(Guid id, Guid? deviceId,
            Guid deviceMainteabcePlanId, string deviceMainteabcePlanName,
            string deviceName, string deviceCode,
            Guid? manageOrganizationUnitId, string placeOfStorage, string workCenter,
            bool isMainteabce, Guid? reviewDeviceId, string remark) : base(id)
        {
            Id = id;
            // State is not one of the arguments, so a new row starts with the enum's default
            // State.
            DeviceId = deviceId;
            DeviceMainteabcePlanId = deviceMainteabcePlanId;
            DeviceMainteabcePlanName = deviceMainteabcePlanName;
            DeviceName = deviceName;
            DeviceCode = deviceCode;
            ManageOrganizationUnitId = manageOrganizationUnitId;
            PlaceOfStorage = placeOfStorage;
            WorkCenter = workCenter;
            IsMainteabce = isMainteabce;
            ReviewDeviceId = reviewDeviceId;
            Remark = remark;
        }
        /// <summary>
        /// The plan Id and name are copied in when the row is created and are not refreshed if the
        /// plan changes.
        /// </summary>
        public virtual Guid DeviceMainteabcePlanId { get; set; }
        public virtual string DeviceMainteabcePlanName { get; set; }
        public virtual Guid? DeviceId { get; set; }
        /// <summary>
        /// 设备名称
        /// </summary>
        public virtual string DeviceName { get; set; }
        /// <summary>
        /// 设备编码
        /// </summary>
        public virtual string DeviceCode { get; set; }
        /// <summary>
        /// 设备管理组织Id
        /// </summary>
        public virtual Guid? ManageOrganizationUnitId { get; set; }
        /// <summary>
        /// 设备存放地点
        /// </summary>
        public virtual string PlaceOfStorage { get; set; }
        /// <summary>
        /// 设备工作中心
        /// </summary>
        public virtual string WorkCenter { get; set; }
        /// <summary>
        /// 设备保养计划设备状态 1,未完成 2,已完成
        /// </summary>
        public virtual DeviceMainteabcePlanDeviceState State { get; set; }
        /// <summary>
        /// Has the same effect as the public State setter, but returns the row so calls can be
        /// chained.
        /// </summary>
        public virtual DeviceMainteabcePlanDevice SetState(DeviceMainteabcePlanDeviceState state)
        {
            State = state;
            return this;
        }
        /// <summary>
        /// 是否保养
        /// </summary>
        public virtual bool IsMainteabce { get; set; }
        /// <summary>
        /// 被替换设备ID
        /// </summary>
        public virtual Guid? ReviewDeviceId { get; set; }
        /// <summary>
        /// 替换设备ID
        /// </summary>
        public virtual Guid? DeviceReviewId { get; private set; }
        /// <summary>
        /// 设置替换设备ID
        /// </summary>
        /// <param name="deviceReviewId">替换设备ID</param>
        /// <returns></returns>
        public virtual DeviceMainteabcePlanDevice SetReview(Guid? deviceReviewId)
        {
            // Stores the replacing device. This is separate from ReviewDeviceId, which holds the
            // replaced device and is set in the constructor or through its own setter.
            DeviceReviewId = deviceReviewId;
            return this;
        }
        /// <summary>
        /// 备注
        /// </summary>
        public virtual string Remark { get; set; }
        /// <summary>
        /// The extra properties.
        /// </summary>
        public virtual ExtraPropertyDictionary ExtraProperties { get; set; }
    }
}
