/*
 * Query parameter names for event searches; for example, the occurrence date range is sent as
 * occuredstart and occuredend, and the event id as uuid.
 */
namespace Elmebex.Wacs.Api.Model.Events
{
    public static class WacsEventSearchKeys
    {
        public static string Type => "type";
        public static string SearchFromDateTime => "occuredstart";
        public static string SearchToDateTime => "occuredend";
        public static string CardNumber => "cardnumber";
        public static string PersonId => "psnid";
        public static string EventCodeList => "eventcode";
        public static string DoorList => "doorid";
        public static string EventId => "uuid";
    }    
}
