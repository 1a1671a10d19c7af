/*
 * Defines two multi-tenant entities. The first is a maintenance record holding a begin and end
 * time and an integer state for one plan, referenced by DeviceMainteabceId. The second is a
 * handler row naming the user and organization unit attached to a record, pointing back to it
 * through DeviceMainteabceRecordId. Scalar properties have private setters and are set only
 * through the public constructors.
 */
using System;
using System.Collections.Generic;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;

namespace Jalrinix.DeviceManagement.DeviceMainteabces
{
    /// <summary>
    /// 维护保养记录
    /// </summary>
    public class DeviceMainteabceRecord : Entity<Guid>, IMultiTenant
    {
        /// <summary>
        /// A private parameterless constructor, so other code must build records through the
        /// constructor that takes the values.
        /// </summary>
        private DeviceMainteabceRecord()
        {
        }

        /// <summary>
        /// Stores the values exactly as given. State is a plain int whose meaning is not defined in
        /// this class.
        /// </summary>
        public DeviceMainteabceRecord(Guid id, Guid deviceMainteabceId, DateTime beginTime, DateTime endTime, int state) : base(id)
        {
            DeviceMainteabceId = deviceMainteabceId;
            BeginTime = beginTime;
            EndTime = endTime;
            State = state;
        }

        public virtual Guid DeviceMainteabceId { get; private set; }
        public virtual DateTime BeginTime { get; private set; }
        public virtual DateTime EndTime { get; private set; }
        public virtual int State { get; private set; }
        public virtual Guid? TenantId { get; private set; }
        /// <summary>
        /// Unlike the other properties, this one has a public setter. The constructor does not
        /// initialize it, so it stays null until it is assigned or loaded.
        /// </summary>
        public ICollection<DeviceMainteabceRecordHandler> DeviceMainteabceRecordHandlers { get; set; }
    }

    /// <summary>
    /// 维护保养记录处理人
    /// </summary>
    public class DeviceMainteabceRecordHandler : Entity<Guid>, IMultiTenant

    {
        private DeviceMainteabceRecordHandler()
        {
        }

        /// <summary>
        /// The organization unit and user names are stored next to their ids, so a handler row can
        /// be shown without looking them up.
        /// </summary>
        public DeviceMainteabceRecordHandler(Guid id, Guid organizationUnitId, string organizationUnitName, Guid userId, string userName,
            Guid deviceMainteabceRecordId) : base(id)
        {
            OrganizationUnitId = organizationUnitId;
            OrganizationUnitName = organizationUnitName;
            UserId = userId;
            UserName = userName;
            DeviceMainteabceRecordId = deviceMainteabceRecordId;
        }

        public virtual Guid OrganizationUnitId { get; private set; }
        public virtual string OrganizationUnitName { get; private set; }
        public virtual Guid UserId { get; private set; }
        public virtual string UserName { get; private set; }
        public virtual Guid DeviceMainteabceRecordId { get; private set; }
        public virtual Guid? TenantId { get; private set; }
    }
}
