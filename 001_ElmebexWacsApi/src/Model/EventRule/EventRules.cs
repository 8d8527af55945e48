namespace Elmebex.Wacs.Api.Model
{
    /// <summary>
    /// A soft-trigger rule kept by the gateway.
    /// </summary>
    public class SoftTriggerEventRule : WacsBase
    {
        public int id { get; set; }

        public override string Uri => "wave/softtrigger/";
        public override string Key => id.ToString();
    }

    /// <summary>
    /// A generic-event rule kept by the gateway.
    /// </summary>
    public class GenericEventRule
    {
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
