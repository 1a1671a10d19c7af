using System;
using System.Threading.Tasks;

namespace Jalrinix.DeviceManagement.Products
{
    /// <summary>
    /// 产品领域服务
    /// </summary>
    public interface IProductManager
    {
        /// <summary>
        /// 给产品树模板所属顶层模板创建的产品添加更新码
        /// </summary>
        Task ProductUpdateCodeAsync(Guid parentId, ProductUpdateState productUpdateState);
    }
}
