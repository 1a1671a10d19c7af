/*
 * Filters products by a search text. A null or empty filter matches every product. Otherwise a
 * product matches when its ProductName or ProductNumber is non-empty and contains the text. The
 * result is an expression tree, so a query provider can translate it.
 */
using System;
using System.Linq.Expressions;
using Volo.Abp;
using Volo.Abp.Specifications;

namespace Jalrinix.DeviceManagement.Products;

public class FilterProductSpecification : Specification<Product>
{
    public string Filter { get; set; }

    public FilterProductSpecification(string filter)
    {
        Filter = filter;
    }

    public override Expression<Func<Product, bool>> ToExpression()
    {
        if (Filter.IsNullOrEmpty())
        {
            return o => true;
        }
        else
        {
            return o => 
                (!string.IsNullOrEmpty(o.ProductName) && o.ProductName.Contains(Filter))
                || (!string.IsNullOrEmpty(o.ProductNumber) && o.ProductNumber.Contains(Filter));
        }
    }
}
