// Stand-in for fastJSON's JSON class (the library is not in the tree): Parse hands on to System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;

namespace fastJSON
{
    public static class JSON
    {
        /// <summary>
        /// Objects become Dictionary&lt;string, object&gt; (a repeated key keeps its last value), arrays
        /// List&lt;object&gt;, integers long (double when too large), other numbers double, then string,
        /// bool and null. Text that is not JSON throws JsonException.
        /// </summary>
        public static object Parse(string json)
        {
            using (JsonDocument document = JsonDocument.Parse(json))
            {
                return ToObject(document.RootElement);
            }
        }

        private static object ToObject(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    Dictionary<string, object> dictionary = new Dictionary<string, object>();
                    foreach (JsonProperty property in element.EnumerateObject())
                    {
                        dictionary[property.Name] = ToObject(property.Value);
                    }
                    return dictionary;
                case JsonValueKind.Array:
                    List<object> list = new List<object>();
                    foreach (JsonElement item in element.EnumerateArray())
                    {
                        list.Add(ToObject(item));
                    }
                    return list;
                case JsonValueKind.String:
                    return element.GetString();
                case JsonValueKind.Number:
                    long integer;
                    if (element.TryGetInt64(out integer))
                    {
                        return integer;
                    }
                    return element.GetDouble();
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
