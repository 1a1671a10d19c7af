/*
 * Filters product trees by a search text. A null or empty filter matches every tree. Otherwise a
 * tree matches when its NodeName, Code, ProductName or ProductNumber contains the text; for
 * example, filter "A1" matches a tree whose Code contains "A1" even if its product fields are
 * empty.
 */
using System;
using System.Linq.Expressions;
using Volo.Abp;
using Volo.Abp.Specifications;

namespace Jalrinix.DeviceManagement.Products;

public class FilterProductTreeSpecification : Specification<ProductTree>
{
    public string Filter { get; set; }

    public FilterProductTreeSpecification(string filter)
    {
        Filter = filter;
    }

    public override Expression<Func<ProductTree, bool>> ToExpression()
    {
        if (Filter.IsNullOrEmpty())
        {
            return o => true;
        }
        else
        {
            return o => 
                o.NodeName.Contains(Filter)
                || o.Code.Contains(Filter)
                || (!string.IsNullOrEmpty(o.ProductName) && o.ProductName.Contains(Filter))
                || (!string.IsNullOrEmpty(o.ProductNumber) && o.ProductNumber.Contains(Filter));
        }
    }
}
