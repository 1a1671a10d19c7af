/*
 * Text search over work orders: an empty filter matches all orders. Otherwise an order matches
 * when its name, or any linked device's name or code, contains the filter.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Volo.Abp.Specifications;

namespace Jalrinix.DeviceManagement.DeviceMainteabces
{
    public class WorkOrderFilterSpecification : Specification<DeviceMainteabceWorkOrder>
    {
        public string Filter { get; set; }
        public WorkOrderFilterSpecification(string filter) { Filter = filter; }

        public override Expression<Func<DeviceMainteabceWorkOrder, bool>> ToExpression()
        {
            if (Filter.IsNullOrEmpty())
            {
                return o => true;
            }
            // Contains here is a substring test, so "pump" matches "Main pump 2".
            return o => o.WorkOrderName.Contains(Filter)
            || o.Devices.Any(x => x.DeviceName.Contains(Filter) || x.DeviceCode.Contains(Filter));
        }
    }
}
