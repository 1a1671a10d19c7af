/*
 * Event payload carrying a work order to send to users; the EventName attribute fixes the name the
 * event bus uses, independent of the class name.
 */
using Volo.Abp.EventBus;

namespace Jalrinix.DeviceManagement.DeviceMainteabces
{
    [EventName("Jalrinix.DeviceManagement.DeviceMainteabces.WorkOrder.SendUser")]
    public class DeviceMainteabceWorkOrderSendUserEventData
    {
        public DeviceMainteabceWorkOrder Entity { get; set; }
        public bool SendSelf { get; set; }

        public DeviceMainteabceWorkOrderSendUserEventData(DeviceMainteabceWorkOrder order, bool sendSelf = false)
        {
            Entity = order;
            SendSelf = sendSelf;
        }
    }
}
