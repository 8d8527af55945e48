namespace Elmebex.Wacs.Api.Model
{
    /// <summary>
    /// A soft-trigger rule kept by the gateway.
    /// </summary>
    public class SoftTriggerEventRule : WacsBase
    {
        public int id { get; set; }
        public string name { get; set; }
        /// <summary>
        /// Names the rule in the soft-trigger URL that WAVE calls.
        /// </summary>
        public string param { get; set; }
        public string caption { get; set; }
        public string icon { get; set; }
        public string waveId { get; set; }

        public override string Uri => "wave/softtrigger/";
        public override string Key => id.ToString();
    }

    /// <summary>
    /// A generic-event rule kept by the gateway.
    /// </summary>
    public class GenericEventRule
    {
        public int id { get; set; }
        public string name { get; set; }
        public string serverWaveId { get; set; }
        public Events.WacsEventCode eventCode { get; set; }
        public string eventName { get; set; }
        /// <summary>
        /// The device as WacsEventProcessor names it in a generic event's source: its type (D, I
        /// or O), site, controller, board and index.
        /// </summary>
        public string sourceType { get; set; }
        public int siteId { get; set; }
        public int controllerId { get; set; }
        public int boardId { get; set; }
        public int index { get; set; }
        public EventRuleActionType actionType { get; set; }
        public string waveId { get; set; }
    }

    /// <summary>
    /// An event code synced as a generic event for a WAVE server, with its name.
    /// </summary>
    public class GenericEventCode
    {
        public Events.WacsEventCode eventCode { get; set; }
        public string name { get; set; }
    }
}
