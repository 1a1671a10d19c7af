/*
 * Models a maintenance package: devices scheduled under one maintenance record within a time
 * window, with an overall state that follows its devices' states. UpdateDeviceState and
 * RemoveDevice change one device and then call SyncState, which recomputes the package State.
 * AddDevice and UpdateDevice do not recompute it. Devices are looked up by DeviceId. Removing a
 * device calls its Delete instead of taking it out of the collection. Setters return the package
 * so calls can be chained.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.MultiTenancy;

namespace Jalrinix.DeviceManagement.DeviceMainteabces.Packages
{
    /// <summary>
    /// 保养包（含设备保养打包）
    /// </summary>
    public class DeviceMainteabcePackage
        : AuditedAggregateRoot<Guid>, IMultiTenant
    {
        /// <summary>
        /// Keeps Devices non-null when the public constructor is not used.
        /// </summary>
        private DeviceMainteabcePackage() 
        {
            Devices=new Collection<DeviceMainteabcePackageDevice>();
        }
        /// <summary>
        /// Day and Week default to 0 when not given. StartMonth, Day, Week and the time window are
        /// stored exactly as passed, with no range or order checks.
        /// </summary>
        public DeviceMainteabcePackage(Guid id, 
            Guid deviceMainteabceId,
            DateTime beginTime,
            DateTime endTime, 
            int startMonth,
            int day=0,
            int week=0,
            Guid? tenantId = null) : base(id)
        {
            DeviceMainteabceId = deviceMainteabceId;
            BeginTime=beginTime;
            EndTime=endTime;
            StartMonth = startMonth;
            // Every new package starts in the Pending state with no devices.
            State = DeviceMainteabcePackageState.Pending;
            Devices=new Collection<DeviceMainteabcePackageDevice>();
            TenantId = tenantId;
            Week=week;
            Day = day;
        }
        /// <summary>
        /// 租户ID
        /// </summary>
        public virtual Guid? TenantId { get; set; }
        /// <summary>
        /// 保养ID
        /// </summary>
        public virtual Guid DeviceMainteabceId { get; private set; }
        /// <summary>
        /// 保养
        /// </summary>
        public virtual DeviceMainteabce
            Mainteabce { get; private set; }
        /// <summary>
        /// 发生月份,用于粗粒度媒体拆分
        /// </summary>
        public virtual int StartMonth { get; set; }
        /// <summary>
        /// 维护日期
        /// </summary>
        public virtual int Day { get; set; }
        /// <summary>
        /// 几周
        /// </summary>
        public virtual int Week { get; set; }
        /// <summary>
        /// 开始时间
        /// </summary>
        public virtual DateTime BeginTime { get; private set; }
        /// <summary>
        /// 设置开始时间
        /// </summary>
        /// <param name="beginTime">开始时间</param>
        /// <returns></returns>
        public virtual DeviceMainteabcePackage SetBeginTime(
            DateTime beginTime)
        {
            BeginTime = beginTime;
            return this;
        }
        /// <summary>
        /// 结束时间
        /// </summary>
        public virtual DateTime EndTime { get; private set; }
        /// <summary>
        /// 设置结束时间
        /// </summary>
        /// <param name="endTime">结束时间</param>
        /// <returns></returns>
        public virtual DeviceMainteabcePackage SetEndTime(
            DateTime endTime)
        {
            EndTime = endTime;
            return this;
        }
        /// <summary>
        /// 状态
        /// </summary>
        public virtual DeviceMainteabcePackageState State { get; private set; }
        /// <summary>
        /// 设置状态
        /// </summary>
        /// <param name="state">状态</param>
        /// <returns></returns>
        public virtual DeviceMainteabcePackage SetState(
            DeviceMainteabcePackageState state)
        {
            // Sets State directly. SyncState may overwrite it the next time a device state changes
            // or a device is removed.
            State = state;
            return this;
        }
        /// <summary>
        /// 同步工单状态
        /// </summary>
        /// <returns></returns>
        public virtual DeviceMainteabcePackage SyncState()
        {
            // Cancelled and deleted devices are left out, so they neither hold back nor cause a
            // state change.
            var devices = Devices.Where(x => x.State != DeviceMainteabcePackageState.Cancel && !x.IsDeleted).ToList();
            // If no devices remain, State keeps whatever value it already had.
            if (!devices.Any())
            {
                return this;
            }
            // The checks run in order and a later match overwrites an earlier one. The effective
            // priority is Pending first, then Processing, then all-Completed, all-Receive or
            // all-Distribution.
            if (devices.All(x => x.State == DeviceMainteabcePackageState.Distribution))
            {
                SetState(DeviceMainteabcePackageState.Distribution);
            }
            if (devices.All(x => x.State == DeviceMainteabcePackageState.Receive))
            {
                SetState(DeviceMainteabcePackageState.Receive);
            }
            if (devices.All(x => x.State == DeviceMainteabcePackageState.Completed))
            {
                SetState(DeviceMainteabcePackageState.Completed);
            }
            // Any Processing device outranks the all-same cases. For example, [Completed,
            // Processing] gives Processing.
            if (devices.Any(x => x.State == DeviceMainteabcePackageState.Processing))
            {
                SetState(DeviceMainteabcePackageState.Processing);
            }
            // Any Pending device outranks everything else, so [Processing, Pending] gives Pending.
            // A mix such as [Distribution, Receive] matches none of the checks and leaves State
            // unchanged.
            if (devices.Any(x => x.State == DeviceMainteabcePackageState.Pending))
            {
                SetState(DeviceMainteabcePackageState.Pending);
            }
            return this;
        }
        /// <summary>
        /// 工单
        /// </summary>
        public virtual ICollection<DeviceMainteabcePackageDevice>
            Devices { get; private set; }
        /// <summary>
        /// 更新设备状态
        /// </summary>
        /// <param name="deviceId">设备Id</param>
        /// <param name="state">状态</param>
        /// <returns></returns>
        public virtual DeviceMainteabcePackage UpdateDeviceState(
            Guid deviceId,
            DeviceMainteabcePackageState state)
        {
            // Searches every entry, including cancelled or deleted ones. An unknown deviceId
            // changes no device, but SyncState still runs.
            var device = Devices
                .FirstOrDefault(x => x.DeviceId == deviceId);
            device?.SetState(state);
            SyncState();
            return this;
        }
        /// <summary>
        /// 更新设备
        /// </summary>
        /// <param name="deviceId">设备Id</param>
        /// <param name="begin">开始时间</param>
        /// <param name="end">结束时间</param>
        /// <param name="group">设置组号</param>
        /// <returns></returns>
        public virtual DeviceMainteabcePackage UpdateDevice(
            Guid deviceId, DateTime begin, DateTime end,string group)
        {
            // Edits only the first entry with this DeviceId and ignores an unknown id. The package
            // State is not resynced.
            var device = Devices
                .FirstOrDefault(x => x.DeviceId == deviceId);
            if (device != null)
            {
                device.Begin = begin;
                device.End = end;
                device.Group=group;
            }
            return this;
        }
        /// <summary>
        /// 添加设备
        /// </summary>
        /// <param name="deviceId">设备id</param>
        /// <param name="begin">开始时间</param>
        /// <param name="end">结束时间</param>
        /// <param name="group">组号</param>
        /// <returns></returns>
        public virtual DeviceMainteabcePackage AddDevice(
            Guid deviceId, DateTime begin, DateTime end, string group)
        {
            // The check covers every entry, including those SyncState skips as cancelled or
            // deleted, so an id already present is never added again.
            if (!Devices.Any(x => x.DeviceId == deviceId))
            {
                // The new entry receives this package's Id along with the device's window and
                // group.
                Devices.Add(new DeviceMainteabcePackageDevice(Id, deviceId, begin, end, group));
            }
            return this;
        }
        /// <summary>
        /// 删除设备
        /// </summary>
        /// <param name="deviceId">设备Id</param>
        /// <returns></returns>
        public virtual DeviceMainteabcePackage RemoveDevice(Guid deviceId)
        {
            // The entry stays in Devices and its Delete is called; SyncState then recomputes the
            // package State.
            var device = Devices
                .FirstOrDefault(x => x.DeviceId == deviceId);
            device?.Delete();
            SyncState();
            return this;
        }
    }
}
