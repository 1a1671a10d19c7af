using Jalrinix.DeviceManagement.DeviceMainteabces;
using Jalrinix.DeviceManagement.DeviceMainteabces.Packages;
using Volo.Abp.DependencyInjection;

namespace Jalrinix.DeviceManagement.DeviceMainteabces.Packages
{
    /// <summary>
    /// 保养计划调度
    /// </summary>
    public partial class DeviceMainteabceDispatcher :
        IDeviceMainteabceDispatcher,ITransientDependency
    {
    }
}
