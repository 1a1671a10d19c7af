// Stand-in for Jalrinix.Utility (the maker's utility library), written from its callers in src/.
using System;

namespace Jalrinix.Utility.BeginEndTime
{
    public interface IHasRealBeginEndTime
    {
        DateTime? RealBeginTime { get; }
        DateTime? RealEndTime { get; }
    }
}
