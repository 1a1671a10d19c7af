namespace Jalrinix.DeviceManagement.DeviceMainteabces
{
    /// <summary>
    /// 保养计划调度
    /// </summary>
    public interface IDeviceMainteabceDispatcher
    {
    }
}
