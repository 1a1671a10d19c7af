namespace Jalrinix.DeviceManagement.DeviceMainteabces.Packages;

/// <summary>
/// 保养包（及包内设备）状态；中文名称是同一状态的别名
/// </summary>
public enum DeviceMainteabcePackageState
{
    /// <summary>
    /// 待执行（初始化）
    /// </summary>
    Pending = 0,
    /// <summary>
    /// 已派发
    /// </summary>
    Distribution = 1,
    /// <summary>
    /// 已接收
    /// </summary>
    Receive = 2,
    /// <summary>
    /// 执行中
    /// </summary>
    Processing = 3,
    /// <summary>
    /// 已完成
    /// </summary>
    Completed = 4,
    /// <summary>
    /// 已取消
    /// </summary>
    Cancel = 5,

    /// <summary>
    /// 同 <see cref="Pending"/>
    /// </summary>
    初始化 = Pending,
    /// <summary>
    /// 同 <see cref="Processing"/>
    /// </summary>
    执行 = Processing
}
