/*
 * Entity for one device inside a maintenance package. It is identified by the pair of package ID
 * and device ID rather than a single key. It starts as Pending, and after construction its state
 * and deleted flag change only through SetState and Delete. Both return the instance so calls can
 * chain.
 */
using System;
using Volo.Abp.Domain.Entities;

namespace Jalrinix.DeviceManagement.DeviceMainteabces.Packages
{
    /// <summary>
    /// 保养包中的设备
    /// </summary>
    public class DeviceMainteabcePackageDevice : Entity
    {
        /// <summary>
        /// Leaves every value at its default; only the public constructor sets the Pending state.
        /// </summary>
        private DeviceMainteabcePackageDevice()
        {
        }

        public DeviceMainteabcePackageDevice(Guid packageId, Guid deviceId, DateTime begin, DateTime end, string group)
        {
            PackageId = packageId;
            DeviceId = deviceId;
            Begin = begin;
            End = end;
            Group = group;
            State = DeviceMainteabcePackageState.Pending;
        }

        /// <summary>
        /// 保养包ID
        /// </summary>
        public virtual Guid PackageId { get; private set; }

        /// <summary>
        /// 设备ID
        /// </summary>
        public virtual Guid DeviceId { get; private set; }

        public virtual DateTime Begin { get; set; }

        public virtual DateTime End { get; set; }

        /// <summary>
        /// 组号
        /// </summary>
        public virtual string Group { get; set; }

        public virtual DeviceMainteabcePackageState State { get; private set; }

        /// <summary>
        /// Accepts any state with no check of the current one.
        /// </summary>
        public virtual DeviceMainteabcePackageDevice SetState(DeviceMainteabcePackageState state)
        {
            State = state;
            return this;
        }

        /// <summary>
        /// 是否已删除（软删除）
        /// </summary>
        public virtual bool IsDeleted { get; private set; }

        /// <summary>
        /// Only sets the flag; the entity itself is kept.
        /// </summary>
        public virtual DeviceMainteabcePackageDevice Delete()
        {
            IsDeleted = true;
            return this;
        }

        public override object[] GetKeys()
        {
            return new object[] { PackageId, DeviceId };
        }
    }
}
