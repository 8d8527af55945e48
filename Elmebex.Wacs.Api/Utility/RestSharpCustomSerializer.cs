/*
 * Plugs Json.NET into RestSharp, so request bodies and response content are written and read with
 * JsonConvert's default settings.
 */
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Serialization;

namespace Elmebex.Wacs.Api.Utility
{
    /// <summary>
    /// RestSharp's request and response bodies through Json.NET.
    /// </summary>
    public class RestSharpCustomSerializer : IRestSerializer
    {
        public string Serialize(object obj) => JsonConvert.SerializeObject(obj);

        /// <summary>
        /// Only the parameter's Value is serialized, not its name or type.
        /// </summary>
        public string Serialize(Parameter parameter) => JsonConvert.SerializeObject(parameter.Value);

        public T Deserialize<T>(IRestResponse response) => JsonConvert.DeserializeObject<T>(response.Content);

        /// <summary>
        /// The response content types this serializer claims to handle.
        /// </summary>
        public string[] SupportedContentTypes { get; } = { "application/json", "text/json", "text/x-json", "text/javascript", "*+json" };

        public string ContentType { get; set; } = "application/json";

        public DataFormat DataFormat { get; } = DataFormat.Json;
    }
}
