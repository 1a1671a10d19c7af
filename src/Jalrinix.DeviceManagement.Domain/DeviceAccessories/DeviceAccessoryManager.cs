/*
 * Domain service that copies one entity's accessories onto another through the accessory
 * repository. It creates new rows with fresh ids rather than moving the old ones.
 */
using System.Threading.Tasks;
using Volo.Abp.Domain.Services;

namespace Jalrinix.DeviceManagement.DeviceAccessories
{
    /// <summary>
    /// 部件（附件）领域服务
    /// </summary>
    public class DeviceAccessoryManager : DomainService, IDeviceAccessoryManager
    {
        private readonly IDeviceAccessoryRepository _deviceAccessoryRepository;

        public DeviceAccessoryManager(IDeviceAccessoryRepository deviceAccessories)
        {
            _deviceAccessoryRepository = deviceAccessories;
        }

        /// <summary>
        /// The source list is read before any insert, so copying an entity onto itself doubles its
        /// accessories. Accessories already on the target are kept, and a source with none inserts
        /// nothing.
        /// </summary>
        public async Task CopyAsync(string fromEntityId, string toEntityId)
        {
            var accessories = await _deviceAccessoryRepository.GetListAsync(x => x.EntityId == fromEntityId);
            foreach (var accessory in accessories)
            {
                await _deviceAccessoryRepository.InsertAsync(new DeviceAccessory(GuidGenerator.Create(), toEntityId,
                    accessory.Name, accessory.Code, accessory.TenantId));
            }
        }
    }
}
