/*
 * Event condition for a soft-trigger event rule, sent as JSON. Caption, description and
 * resourceName drop out while they are null, though description starts as _bell_on, and every
 * other key has a fixed default.
 */
using Newtonsoft.Json;
using System;

namespace Elmebex.Wacs.Wave.Api
{
    /// <summary>
    /// EventConditionParm for SoftTrigger
    /// </summary>
    public class SoftTriggerEventCondition
    {
        /* Optional */
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string caption { get; set; }
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string description { get; set; } = "_bell_on";
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string resourceName { get; set; }
        public string eventTimestampUsec { get; set; } = "0";
        public string eventType { get; set; } = "undefinedEvent";
        /// <summary>
        /// Each new instance draws a fresh random GUID, written as 36 hyphenated lowercase hex
        /// characters with no braces.
        /// </summary>
        public string inputPortId { get; set; } = Guid.NewGuid().ToString();
        /// <summary>
        /// Resolves to Api.Metadata here, so instigators and level are sent too.
        /// </summary>
        public Metadata metadata { get; set; } = new Metadata();
        public bool omitDbLogging { get; set; }
        public int progress { get; set; }
        public string reasonCode { get; set; } = "none";
        public string sourceSync { get; set; } = "WACS";

    }
}
