/*
 * Child entity recording one device's entry in a job type. It holds copied device name, code,
 * position and organization unit, an optional time window, a group label and a sort order. Values
 * come from the constructor and are changed through Update, which rewrites every device field at
 * once. GetEntityId builds a string identity from DeviceId and Id, and GetDeviceInfo returns the
 * device fields as a dictionary.
 */
using System;
using System.Collections.Generic;
using Jalrinix.AbpExtensions.Core.EntityExtensions;
using Volo.Abp.Domain.Entities;
using Volo.Abp.MultiTenancy;

namespace Jalrinix.DeviceManagement.DeviceMainteabces;

public class DeviceMainteabceDetail : Entity<Guid>, IMultiTenant, IHasExtraEntityId
{
    /// <summary>
    /// Group used when none is given; both the constructor and Update fall back to it.
    /// </summary>
    public const string DefaultGroup = "Default";


    public static string FullTypeName => typeof(DeviceMainteabceDetail).FullName;

    /// <summary>
    /// The initializer covers instances built through the private constructor; the public
    /// constructor overwrites it.
    /// </summary>
    public virtual string Group { get; set; } = DefaultGroup;


    private DeviceMainteabceDetail()
    {
    }

    public DeviceMainteabceDetail(
        Guid id,
        Guid deviceId,
        Guid deviceMainteabceId,
        string deviceName,
        string deviceCode,
        string devicePosition,
        string deviceOrganizationUnit,
        DateTime? beginTime = null,
        DateTime? endTime = null,
        string group = DefaultGroup,
        int sort = 0,
        Guid? tenantId = null
    ) : base(id)
    {
        DeviceId = deviceId;
        DeviceName = deviceName;
        DeviceCode = deviceCode;
        DevicePosition = devicePosition;
        DeviceOrganizationUnit = deviceOrganizationUnit;

        DeviceMainteabceId = deviceMainteabceId;
        TenantId = tenantId;
        Group = group;

        Begin = beginTime;
        End = endTime;
        Sort = sort;
    }

    /// <summary>
    /// Update resets omitted optional fields to their defaults. Calling Update(d, n, c, p, o) sets
    /// Begin and End to null, Group to "Default" and Sort to 0, discarding the earlier values.
    /// </summary>
    public DeviceMainteabceDetail Update(
        Guid deviceId,
        string deviceName,
        string deviceCode,
        string devicePosition,
        string deviceOrganizationUnit,
        DateTime? beginTime = null,
        DateTime? endTime = null,
        string group = DefaultGroup,
        int sort = 0)
    {
        // DeviceMainteabceId and TenantId are not touched here, so the detail keeps the same
        // parent and tenant.
        DeviceId = deviceId;
        DeviceName = deviceName;
        DeviceCode = deviceCode;
        DevicePosition = devicePosition;
        DeviceOrganizationUnit = deviceOrganizationUnit;

        Group = group;
        Begin = beginTime;
        End = endTime;
        Sort = sort;
        return this;
    }


    public virtual Guid DeviceId { get; private set; }

    public virtual string DeviceName { get; private set; }

    public virtual string DeviceCode { get; private set; }

    public virtual string DevicePosition { get; private set; }

    public virtual string DeviceOrganizationUnit { get; private set; }

    public virtual Guid DeviceMainteabceId { get; private set; }

    /// <summary>
    /// 排序
    /// </summary>
    public virtual int Sort { get; private set; }

    public virtual DeviceMainteabceDetail SetSort(int sort)
    {
        Sort = sort;
        return this;
    }

    public string GetEntityId()
    {
        // Both DeviceId and Id go into the helper, in that order, so the resulting string changes
        // if either value changes.
        return EntityTypeHelper.GetString(new Dictionary<string, object>
        {
            {nameof(DeviceId), DeviceId},
            {nameof(Id), Id},
        });
    }

    /// <summary>
    /// 设备备注--无
    /// </summary>
    public virtual string Reamrk { get; private set; }

    public virtual Dictionary<string, object> GetDeviceInfo()
    {
        // Returns a new dictionary of the five device fields, keyed by property name. Begin, End,
        // Group and Sort are not included.
        return new Dictionary<string, object>
        {
            {nameof(DeviceId), DeviceId},
            {nameof(DeviceName), DeviceName},
            {nameof(DeviceCode), DeviceCode},
            {nameof(DevicePosition), DevicePosition},
            {nameof(DeviceOrganizationUnit), DeviceOrganizationUnit}
        };
    }

    public virtual Guid? TenantId { get; private set; }
    /// <summary>
    /// Begin and End have public setters, unlike the device fields, so they can change without
    /// going through Update.
    /// </summary>
    public virtual DateTime? Begin { get; set; }
    public virtual DateTime? End { get; set; }
}
