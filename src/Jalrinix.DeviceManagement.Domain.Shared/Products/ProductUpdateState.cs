using System.ComponentModel;

namespace Jalrinix.DeviceManagement.Products;

/// <summary>
/// 产品更新状态；Description 为更新码（多个以 "." 连接，故不得含 "."）
/// </summary>
public enum ProductUpdateState
{
    /// <summary>
    /// 新建
    /// </summary>
    [Description("N")]
    新建 = 0,
    /// <summary>
    /// 修改
    /// </summary>
    [Description("M")]
    修改 = 1,
    /// <summary>
    /// 确认
    /// </summary>
    [Description("C")]
    确认 = 2
}
