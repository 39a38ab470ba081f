// Stand-in for LitJson's JsonMapper: hands on to System.Text.Json, public fields included (ints, floats, strings, lists).
using System.Text.Json;
using System.Text.Json.Serialization;

namespace LitJson
{
    public static class JsonMapper
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            NumberHandling = JsonNumberHandling.AllowReadingFromString | JsonNumberHandling.AllowNamedFloatingPointLiterals,
        };

        public static string ToJson(object obj)
        {
            return obj == null ? "null" : JsonSerializer.Serialize(obj, obj.GetType(), options);
        }

        public static T ToObject<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, options);
        }
    }
}
