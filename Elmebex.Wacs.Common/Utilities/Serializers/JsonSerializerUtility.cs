/*
 * Static wrappers over JsonConvert with its default settings, turning a value into JSON text and
 * back.
 */
using Newtonsoft.Json;

namespace Elmebex.Wacs.Common.Utilities.Serializers
{
    public static class JsonSerializerUtility
    {
        public static string Serialize<T>(T value)
        {
            return JsonConvert.SerializeObject(value);
        }

        public static T Deserialize<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
