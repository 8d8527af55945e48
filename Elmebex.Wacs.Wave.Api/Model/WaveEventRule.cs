/*
 * Describes an event rule that is serialized to JSON with Newtonsoft.Json, where JsonIgnore
 * members stay local to the program.
 */
namespace Elmebex.Wacs.Wave.Api.Model
{
    using Newtonsoft.Json;
    using System.Collections.Generic;

    public class WaveEventRule
    {
        /// <summary>
        /// With NullValueHandling.Ignore, a null id is left out of the JSON instead of being
        /// written as null.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string id { get; set; }

        public int idWacs { get; set; }
        public string eventType { get; set; }
        public List<string> eventResourceIds { get; set; }
        public string eventCondition { get; set; }
        public string eventState { get; set; }
        public string actionType { get; set; }
        public List<string> actionResourceIds { get; set; }
        public string actionParams { get; set; }
        public int aggregationPeriod { get; set; }
        public bool disabled { get; set; }
        public string comment { get; set; }
        public string schedule { get; set; }
        public bool system { get; set; }

        /// <summary>
        /// These three members are neither written to nor read from JSON.
        /// </summary>
        [JsonIgnore]
        public int presetId { get; set; }
        [JsonIgnore]
        public string presetName { get; set; }
        [JsonIgnore]
        public EventCondition evtConditionObj { get; set; }
        /// <summary>
        /// Unlike the ignored members above, this and NameEventRule have no JsonIgnore, so they are
        /// serialized.
        /// </summary>
        public bool existSaveIdWave { get; set; }
        public string NameEventRule { get; set; }
        public WaveEventRule()
        {
        }

    }
}
