/*
 * Event condition for a WAVE event rule. Caption, description and resourceName drop out of the
 * JSON while they are null, and the other keys start with fixed defaults.
 */
using Newtonsoft.Json;

namespace Elmebex.Wacs.Wave.Api.Model
{
    public class EventCondition
    {
        /* Optional */
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string caption { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string description { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string resourceName { get; set; }
        public string eventTimestampUsec { get; set; } = "0";
        public string eventType { get; set; } = "undefinedEvent";
        /// <summary>
        /// Inside this namespace, Metadata resolves to Model.Metadata, which carries only allUsers.
        /// </summary>
        public Metadata metadata { get; set; } = new Metadata();
        public bool omitDbLogging { get; set; }
        public int progress { get; set; }
        public string reasonCode { get; set; } = "none";
        public string sourceSync { get; set; } = "WACS";
    }
}
