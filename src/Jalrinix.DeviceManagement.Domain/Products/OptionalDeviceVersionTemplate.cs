/*
 * Records one selectable device option, with name, brand and version, that belongs to the product
 * tree identified by ProductTreeId. All values are set once through the constructor.
 */
using System;
using Volo.Abp.Domain.Entities;

namespace Jalrinix.DeviceManagement.Products
{
    public class  OptionalDeviceVersionTemplate : Entity<Guid>
    {
        private OptionalDeviceVersionTemplate()
        {
        }

        /// <summary>
        /// The strings are stored without checks and may be null or empty; the id goes to the base
        /// entity.
        /// </summary>
        public OptionalDeviceVersionTemplate(Guid id,string deviceName, string deviceBrand, string deviceVersion,Guid productTreeId)
        : base(id)
        {

            DeviceName = deviceName;
            DeviceBrand = deviceBrand;
            DeviceVersion = deviceVersion;
            ProductTreeId = productTreeId;
        }
        public virtual string DeviceName { get; private set; }

        /// <summary>
        /// 设备品牌
        /// </summary>
        public virtual string DeviceBrand { get; private set; }

        /// <summary>
        /// 设备版本
        /// </summary>
        public virtual string DeviceVersion { get;private set; }

        public virtual Guid ProductTreeId { get; private set; }
    }
}
