using System;
using System.Threading.Tasks;

namespace Jalrinix.DeviceManagement.Products;

/// <summary>
/// 产品树编码生成
/// </summary>
public interface IProductTreeCodeProvider
{
    /// <summary>
    /// 下一个编码
    /// </summary>
    Task<string> NextAsync(Guid? tenantId = null);
}
