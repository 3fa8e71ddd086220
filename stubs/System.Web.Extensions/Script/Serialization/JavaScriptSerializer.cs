// Stand-in for System.Web.Script.Serialization.JavaScriptSerializer (System.Web.Extensions, .NET Framework only).
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;

namespace System.Web.Script.Serialization
{
    /// <summary>
    /// Reads JSON into the shapes the framework serializer gives: objects as
    /// Dictionary&lt;string, object&gt;, arrays as ArrayList, numbers as int, long or decimal.
    /// </summary>
    public class JavaScriptSerializer
    {
        public T Deserialize<T>(string input)
        {
            using (var document = JsonDocument.Parse(input))
            {
                // This stub only casts the converted value, so T must be the very shape it builds,
                // such as Dictionary<string, object>; the framework serializer instead converts
                // the JSON to T, filling a typed object.
                return (T)Convert(document.RootElement);
            }
        }

        private static object Convert(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    var dictionary = new Dictionary<string, object>();
                    foreach (var property in element.EnumerateObject())
                        dictionary[property.Name] = Convert(property.Value);
                    return dictionary;
                case JsonValueKind.Array:
                    var list = new ArrayList();
                    foreach (var item in element.EnumerateArray())
                        list.Add(Convert(item));
                    return list;
                case JsonValueKind.String:
                    return element.GetString();
                case JsonValueKind.Number:
                    if (element.TryGetInt32(out var intValue)) return intValue;
                    if (element.TryGetInt64(out var longValue)) return longValue;
                    return element.GetDecimal();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }
    }
}
