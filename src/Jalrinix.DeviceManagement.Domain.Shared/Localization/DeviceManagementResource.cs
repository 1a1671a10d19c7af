namespace Jalrinix.DeviceManagement.Localization;

/// <summary>
/// 设备管理本地化资源
/// </summary>
public class DeviceManagementResource
{
}
