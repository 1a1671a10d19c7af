/*
 * Handles local audit-result events raised for maintenance instance groups, resolved per use
 * through ABP's transient registration. The group and maintenance repositories come in through the
 * constructor, and the handler runs inside a unit of work. It first checks the event's entity type
 * name against the group type's full name and stops early when they differ.
 */
using Jalrinix.DeviceManagement.Auditing;
using Microsoft.Extensions.Logging;
using System.Threading.Tasks;
using Volo.Abp.DependencyInjection;
using Volo.Abp.EventBus;
using Volo.Abp.Uow;

namespace Jalrinix.DeviceManagement.DeviceMainteabces.Groups
{
    // 设备保养实例组审核结果本地事件处理
    public class DeviceMainteabceGroupStateLocalEventHandler :
        ILocalEventHandler<AuditResultEventData<DeviceMainteabceGroup>>,
        ITransientDependency
    {
        // 日志记录器
        public ILogger<DeviceMainteabceGroupStateLocalEventHandler> Logger { get; set; }

        // 数据处理仓储
        private readonly IDeviceMainteabceGroupRepository _deviceMainteabceGroupRepository;

        // 数据处理仓储
        private readonly IDeviceMainteabceRepository _deviceMainteabceRepository;

        // 构建函数
        public DeviceMainteabceGroupStateLocalEventHandler(
            IDeviceMainteabceGroupRepository deviceMainteabceGroupRepository,
            IDeviceMainteabceRepository deviceMainteabceRepository
            )
        {
            _deviceMainteabceGroupRepository = deviceMainteabceGroupRepository;
            _deviceMainteabceRepository = deviceMainteabceRepository;
        }

        /// <summary>
        /// ABP applies the unit of work through interception, so the handler method must stay
        /// virtual.
        /// </summary>
        [UnitOfWork]
        public virtual async Task HandleEventAsync(AuditResultEventData<DeviceMainteabceGroup> eventData)
        {
            // The comparison uses the full type name, namespace included, so a name carrying only
            // the short class name will not match.
            if (eventData.EntityTypeName != typeof(DeviceMainteabceGroup).FullName)
            {
                // Events naming another entity type leave without any repository access.
                return;
            }
        }
    }
}
