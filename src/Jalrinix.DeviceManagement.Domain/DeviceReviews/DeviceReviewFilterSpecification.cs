/*
 * Builds a query predicate for DeviceReview from free text. A null or empty filter yields a
 * match-all expression; otherwise a review matches when its code, name, position or organization
 * unit contains the text.
 */
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.Specifications;
using System;
using System.Linq.Expressions;

namespace Jalrinix.DeviceManagement.DeviceReviews
{
    /// <summary>
    /// 巡检点检过滤器
    /// </summary>
    public class DeviceReviewFilterSpecification : Specification<DeviceReview>
    {
        public string Filter { get; set; }

        public DeviceReviewFilterSpecification(string filter)
        {
            Filter = filter;
        }

        public override Expression<Func<DeviceReview, bool>> ToExpression()
        {
            if (Filter.IsNullOrEmpty())
            {
                return o => true;
            }
            else
            {
                // Each field is tested for null or empty first, so a missing optional value simply
                // fails its branch. For example, filter "A1" matches DeviceCode "PA1-03" even when
                // DevicePosition is null.
                return o => (!string.IsNullOrEmpty(o.DeviceCode) && o.DeviceCode.Contains(Filter))
                || (!string.IsNullOrEmpty(o.DeviceName) && o.DeviceName.Contains(Filter))
                || (!string.IsNullOrEmpty(o.DevicePosition) && o.DevicePosition.Contains(Filter))
                || (!string.IsNullOrEmpty(o.DeviceOrganizationUnit) && o.DeviceOrganizationUnit.Contains(Filter));
            }
        }
    }
}
