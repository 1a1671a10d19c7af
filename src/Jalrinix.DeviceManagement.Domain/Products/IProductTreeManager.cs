using System.Threading.Tasks;

namespace Jalrinix.DeviceManagement.Products
{
    /// <summary>
    /// 产品树服务
    /// </summary>
    public interface IProductTreeManager
    {
        /// <summary>
        /// 生成产品树编码
        /// </summary>
        Task<string> GenerateCodeAsync();
    }
}
