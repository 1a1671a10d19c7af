/*
 * Creates a Product from a product tree node under a caller-chosen product id. The node's Id is
 * passed as the tree reference, and its product, position, manufacturer, category and tenant
 * fields are copied.
 */
using System;

namespace Jalrinix.DeviceManagement.Products
{
    /// <summary>
    /// 产品树扩展类型
    /// </summary>
    public static class ProductTreeExtension
    {
        /// <summary>
        /// 产品树转化为产品信息
        /// </summary>
        /// <param name="productTree"></param>
        /// <param name="productId"></param>
        /// <returns></returns>

        public static Product ToProduct(this ProductTree productTree, Guid productId)
        {
            return new Product(productId, productTree.Id, productTree.ProductName, productTree.ProductVersion,
                productTree.ProductNumber, productTree.PositionNumber, productTree.ManufacturerId,
                productTree.ProductCategoryId, productTree.TenantId);
        }

    }
}
