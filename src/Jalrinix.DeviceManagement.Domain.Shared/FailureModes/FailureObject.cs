namespace Jalrinix.DeviceManagement.FailureModes;

/// <summary>
/// 故障模式所属对象
/// </summary>
public enum FailureObject
{
    /// <summary>
    /// 设备（产品树节点）
    /// </summary>
    Device = 0,
    /// <summary>
    /// 产品（产品模板）
    /// </summary>
    Product = 1,
    /// <summary>
    /// 资产
    /// </summary>
    Asset = 2,
    /// <summary>
    /// 资产模型
    /// </summary>
    AssetModel = 3
}
