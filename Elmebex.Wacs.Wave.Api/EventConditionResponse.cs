/*
 * Plain holder for an event condition read back from WAVE: the same keys as
 * SoftTriggerEventCondition, with no defaults, and metadata typed as MetaDataResponse.
 */
namespace Elmebex.Wacs.Wave.Api
{
    public class EventConditionResponse
    {
        public string caption { get; set; }
        public string description { get; set; }
        public string resourceName { get; set; }
        public string eventTimestampUsec { get; set; }
        public string eventType { get; set; }
        public string inputPortId { get; set; }
        public MetaDataResponse metadata { get; set; }
        public bool omitDbLogging { get; set; }
        public int progress { get; set; }
        public string reasonCode { get; set; }
        public string sourceSync { get; set; }
    }
}
