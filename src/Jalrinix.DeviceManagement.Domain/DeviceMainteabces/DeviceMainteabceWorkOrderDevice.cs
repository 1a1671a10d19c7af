/*
 * Stores a copy of one device's descriptive fields on a work order, keyed by the device id and the
 * work order id together. GetDeviceInfo packs these fields into a dictionary, so they can travel
 * with the order without loading the device itself.
 */
using System;
using System.Collections.Generic;
using Volo.Abp.Domain.Entities;

namespace Jalrinix.DeviceManagement.DeviceMainteabces;

/// <summary>
/// 报检工单关联的设备，用于搜索
/// </summary>
public class DeviceMainteabceWorkOrderDevice : Entity
{
    public DeviceMainteabceWorkOrderDevice(Guid workOrderId, Guid deviceId, string deviceName = null,
        string deviceCode = null, string devicePosition = null, string deviceOrganizationUnit = null)
    {
        WorkOrderId = workOrderId;
        DeviceName = deviceName;
        DeviceCode = deviceCode;
        DevicePosition = devicePosition;
        DeviceOrganizationUnit = deviceOrganizationUnit;
        DeviceId = deviceId;
        // Every device created through this constructor gets the same fixed type label. DeviceType
        // stays publicly settable, so other kinds can be assigned afterwards.
        DeviceType = "关键设备";
    }

    /// <summary>
    /// 工单标识
    /// </summary>
    public virtual Guid WorkOrderId { get; set; }

    /// <summary>
    /// 设备名称
    /// </summary>
    public virtual string DeviceName { get; private set; }

    /// <summary>
    /// 设备编码
    /// </summary>
    public virtual string DeviceCode { get; private set; }

    /// <summary>
    /// 设备位置
    /// </summary>
    public virtual string DevicePosition { get; private set; }

    /// <summary>
    /// 设备机构
    /// </summary>
    public virtual string DeviceOrganizationUnit { get; private set; }

    /// <summary>
    /// 设备标识
    /// </summary>
    public virtual Guid DeviceId { get; private set; }

    /// <summary>
    /// 设备类型，如关键设备、特种
    /// </summary>
    public virtual string DeviceType { get; set; } 

    /// <summary>
    /// The dictionary keys match the property names. Null fields are kept as null values rather
    /// than left out.
    /// </summary>
    public virtual Dictionary<string, object> GetDeviceInfo()
    {
        return new Dictionary<string, object>()
        {
            { "DeviceId", DeviceId },
            { "DeviceName", DeviceName },
            { "DeviceCode", DeviceCode },
            { "DeviceType", DeviceType },
            { "DevicePosition", DevicePosition },
            { "DeviceOrganizationUnit", DeviceOrganizationUnit }
        };

    }
    public override object[] GetKeys()
    {
        // The composite key lists DeviceId first and WorkOrderId second.
        return [DeviceId,WorkOrderId];
    }
}
