/*
 * Creates a Product from a product template, copying its name, version, numbers, manufacturer,
 * category and tenant under a caller-chosen product id.
 */
using System;
using Jalrinix.DeviceManagement.ProductTemplates;

namespace Jalrinix.DeviceManagement.Products
{
    /// <summary>
    /// 产品模板扩展类型
    /// </summary>
    public static class ProductTemplateExtension
    {
        /// <summary>
        /// 产品模板转化为产品
        /// </summary>
        /// <param name="productTemplate"></param>
        /// <param name="productId"></param>
        /// <returns></returns>
        public static Product ToProduct(this ProductTemplate productTemplate, Guid productId)
        {
            // The template's ProductTreeTemplateId goes in the position where
            // ProductTreeExtension.ToProduct passes the tree node's own Id.
            return new Product(productId, productTemplate.ProductTreeTemplateId, productTemplate.ProductName, productTemplate.ProductVersion,
                productTemplate.ProductNumber, productTemplate.PositionNumber, productTemplate.ManufacturerId,
                productTemplate.ProductCategoryId, productTemplate.TenantId);
        }

    }
}
