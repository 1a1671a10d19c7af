/*
 * Records one optional device choice for a product tree: device name, brand and version, tied to
 * the tree through ProductTreeId. The constructor sets all fields once, and their setters are
 * private. SetId is the only member shown that changes an existing instance; it replaces the Id
 * and returns the same object for chaining.
 */
using System;
using Volo.Abp.Domain.Entities;

namespace Jalrinix.DeviceManagement.Products;

public class OptionalDeviceVersion : Entity<Guid>
{
    #region 构造函数

    private OptionalDeviceVersion()
    {
    }

    public OptionalDeviceVersion(Guid id, string deviceName, string deviceBrand, string deviceVersion,
        Guid productTreeId) : base(id)
    {
        DeviceName = deviceName;
        DeviceBrand = deviceBrand;
        DeviceVersion = deviceVersion;
        ProductTreeId = productTreeId;
    }

    #endregion

    #region 属性
    /// <summary>
    /// 设备名称
    /// </summary>
    public virtual string DeviceName { get; private set; }

    /// <summary>
    /// 设备型号
    /// </summary>
    public virtual string DeviceBrand { get; private set; }

    /// <summary>
    /// 设备版本
    /// </summary>
    public virtual string DeviceVersion { get; private set; }

    /// <summary>
    /// 产品树Id
    /// </summary>
    public virtual Guid ProductTreeId { get; private set; }

    #endregion

    #region

    public virtual OptionalDeviceVersion SetId(Guid id)
    {
        Id = id;
        return this;
    }

    #endregion
}
