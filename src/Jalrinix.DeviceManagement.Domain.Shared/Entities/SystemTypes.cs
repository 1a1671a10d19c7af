namespace Jalrinix.DeviceManagement.Entities;

/// <summary>
/// 产品树节点的系统类型
/// </summary>
public enum SystemTypes
{
    /// <summary>
    /// 未指定
    /// </summary>
    None = 0
}
