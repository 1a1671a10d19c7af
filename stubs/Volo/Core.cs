// Stand-in for the ABP framework's core (Volo.Abp): exceptions, Check, and the string and collection
// extensions that the module calls. Written from its callers in src/, not from the framework's source.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Volo.Abp
{
    public class AbpException : Exception
    {
        public AbpException(string message = null) : base(message)
        {
        }
    }

    public static class Check
    {
        public static T NotNull<T>(T value, string parameterName)
        {
            if (value == null)
            {
                throw new ArgumentNullException(parameterName);
            }
            return value;
        }

        public static string Length(string value, string parameterName, int maxLength)
        {
            if (value != null && value.Length > maxLength)
            {
                throw new ArgumentException($"{parameterName} length must be equal to or lower than {maxLength}!", parameterName);
            }
            return value;
        }
    }
}

namespace System
{
    public static class AbpStringExtensions
    {
        public static bool IsNullOrEmpty(this string str) => string.IsNullOrEmpty(str);
    }
}

namespace System.Collections.Generic
{
    public static class AbpCollectionExtensions
    {
        public static bool IsNullOrEmpty<T>(this ICollection<T> source) => source == null || source.Count <= 0;

        public static IList<T> RemoveAll<T>(this ICollection<T> source, Func<T, bool> predicate)
        {
            var items = source.Where(predicate).ToList();
            foreach (var item in items)
            {
                source.Remove(item);
            }
            return items;
        }
    }
}
