/*
 * Binds an asset code to a product tree node; the pair of values is the key, and both stay
 * publicly settable.
 */
using System;
using Volo.Abp.Domain.Entities;

namespace Jalrinix.DeviceManagement.Products
{
    /// <summary>
    /// 产品树与资产绑定关系
    /// </summary>
    public class ProductTreeAsset : Entity
    {
        private ProductTreeAsset()
        {
        }

        public ProductTreeAsset(string assetCode, Guid productTreeId)
        {
            AssetCode = assetCode;
            ProductTreeId = productTreeId;
        }

        public string AssetCode { get; set; }
        public Guid ProductTreeId { get; set; }

        /// <summary>
        /// Key order is AssetCode, then ProductTreeId.
        /// </summary>
        public override object[] GetKeys()
        {
            return new object[] { AssetCode, ProductTreeId };
        }
    }
}
