/*
 * Pairs a work order with its list data as a plain carrier with no behavior.
 */
using Jalrinix.WorkList.ListDefine;

namespace Jalrinix.DeviceManagement.DeviceMainteabces
{
    public class DeviceMainteabceWorkOrderWithListData
    {
        public DeviceMainteabceWorkOrder WorkOrder { get; set; }
        public ListDataWithDetails ListDatas { get; set; }
    }
}
