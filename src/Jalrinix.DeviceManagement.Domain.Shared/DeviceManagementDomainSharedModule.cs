using Volo.Abp.Modularity;

namespace Jalrinix.DeviceManagement;

/// <summary>
/// 设备管理共享层模块（枚举、常量、本地化资源）
/// </summary>
public class DeviceManagementDomainSharedModule : AbpModule
{
}
