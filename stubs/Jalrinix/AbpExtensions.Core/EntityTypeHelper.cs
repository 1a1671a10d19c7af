// Stand-in for Jalrinix.AbpExtensions.Core (the maker's ABP extensions): entity-id helpers, written from their callers in src/.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace Jalrinix.AbpExtensions.Core.EntityExtensions
{
    public class EntityTypeHelper
    {
        // Keys are sorted so that the same content always gives the same string.
        public static string GetString(Dictionary<string, object> values)
        {
            return JsonSerializer.Serialize(new SortedDictionary<string, object>(values, StringComparer.Ordinal));
        }

        public static T GetEntityType<T>(string entityId)
        {
            try
            {
                return JsonSerializer.Deserialize<T>(entityId);
            }
            catch (JsonException)
            {
                return default;
            }
        }
    }

    public static class EntityTypeHelperExtensions
    {
        public static string GetString(this Dictionary<string, object> values)
        {
            return EntityTypeHelper.GetString(values);
        }

        public static string GetString(this Dictionary<string, string> values)
        {
            return JsonSerializer.Serialize(new SortedDictionary<string, string>(values, StringComparer.Ordinal));
        }
    }
}
