namespace Elmebex.Wacs.Wave.TransactionServer.Data.GenericEvent
{
    /// <summary>
    /// The body of a WAVE generic event (createEvent): the source names the device and code that
    /// WAVE rules match on.
    /// </summary>
    public class GenericEventData
    {
        public string source { get; set; }
        public string caption { get; set; }
        public string description { get; set; }
        public string timestamp { get; set; }
    }

    public enum EventType
    {
        Normal,
        Emergency
    }

    public enum PsnType
    {
        VISITOR
    }
}
