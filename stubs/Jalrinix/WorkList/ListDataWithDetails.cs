// Stand-in for Jalrinix.WorkList (the maker's work-list module): a list with its items, written from its callers in src/.
using System.Collections.Generic;

namespace Jalrinix.WorkList.ListDefine
{
    public class ListDataWithDetails
    {
        public ListData List { get; set; }
        public IEnumerable<ListDataItem> Items { get; set; }
    }
}
