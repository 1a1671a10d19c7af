using System.Threading.Tasks;

namespace Jalrinix.DeviceManagement.DeviceAccessories
{
    /// <summary>
    /// 部件（附件）领域服务
    /// </summary>
    public interface IDeviceAccessoryManager
    {
        /// <summary>
        /// 把一个实体的部件数据复制给另一个实体
        /// </summary>
        Task CopyAsync(string fromEntityId, string toEntityId);
    }
}
