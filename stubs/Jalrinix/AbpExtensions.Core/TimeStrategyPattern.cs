// Stand-in for Jalrinix.AbpExtensions.Core.TaskSchedules (the maker's task-schedule types), written from its callers in src/.
namespace Jalrinix.AbpExtensions.Core.TaskSchedules
{
    public class TimeStrategyPattern
    {
        public TimeStrategyPattern(string pattern)
        {
            Pattern = pattern;
        }

        public string Pattern { get; }

        public override string ToString()
        {
            return Pattern;
        }
    }
}
