/*
 * Builds a query predicate that matches failure modes whose code, name or result contains the
 * filter text, or every failure mode when no filter is set.
 */
using System;
using System.Linq.Expressions;
using Volo.Abp;
using Volo.Abp.Specifications;

namespace Jalrinix.DeviceManagement.FailureModes
{
    public class FailureModeFilterSpecification : Specification<FailureMode>
    {
        public string Filter { get; set; }

        public FailureModeFilterSpecification(string filter)
        {
            Filter = filter;
        }
        public override Expression<Func<FailureMode, bool>> ToExpression()
        {
            if (Filter.IsNullOrEmpty())
            {
                return o => true;
            }
            // Substring match on any of the three fields; e.g. "leak" matches a mode named "Oil
            // leak" whatever its code. A null or empty Result never matches.
            return o => o.Code.Contains(Filter) || o.Name.Contains(Filter) || (!string.IsNullOrEmpty(o.Result) && o.Result.Contains(Filter));
        }
    }
}
