// Stand-in for Jalrinix.AbpExtensions.Core (the maker's ABP extensions): enum description extension, written from its callers in src/.
using System;
using System.ComponentModel;
using System.Reflection;

namespace Jalrinix.AbpExtensions.Core.Extensions
{
    public static class EnumExtensions
    {
        public static string GetDescription(this Enum value)
        {
            var name = value.ToString();
            var field = value.GetType().GetField(name);
            var attribute = field?.GetCustomAttribute<DescriptionAttribute>();
            return attribute?.Description ?? name;
        }
    }
}
