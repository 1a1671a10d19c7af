namespace Jalrinix.DeviceManagement.ProductTemplates;

/// <summary>
/// 产品类型
/// </summary>
public enum ProductTypes
{
    /// <summary>
    /// 未指定
    /// </summary>
    None = 0
}
