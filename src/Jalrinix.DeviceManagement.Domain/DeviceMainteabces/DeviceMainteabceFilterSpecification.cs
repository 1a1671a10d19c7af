/*
 * Specification that turns a text filter into a LINQ predicate over job types.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Volo.Abp.Specifications;

namespace Jalrinix.DeviceManagement.DeviceMainteabces;

public class DeviceMainteabceFilterSpecification : Specification<DeviceMainteabce>
{
    public DeviceMainteabceFilterSpecification(string filter)
    {
        Filter = filter;
    }

    public string Filter { get; set; }

    public override Expression<Func<DeviceMainteabce, bool>> ToExpression()
    {
        // A null or empty filter yields a match-all predicate.
        if (Filter.IsNullOrEmpty())
        {
            return m => true;
        }

        // Name is searched directly, while Description, SystemTypeName and DeviceInstanceModelName
        // are searched only when non-empty. For example, filter "pump" matches a job whose
        // SystemTypeName contains "pump".
        return m => m.Name.Contains(Filter) ||
                    (!string.IsNullOrEmpty(m.Description) && m.Description.Contains(Filter)) ||
                    (!string.IsNullOrEmpty(m.SystemTypeName) && m.SystemTypeName.Contains(Filter)) ||
                    (!string.IsNullOrEmpty(m.DeviceInstanceModelName) && m.DeviceInstanceModelName.Contains(Filter));
    }
}
