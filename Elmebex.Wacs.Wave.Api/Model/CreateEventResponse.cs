using Newtonsoft.Json.Linq;


namespace Elmebex.Wacs.Wave.Api.Model
{
    /// <summary>
    /// Error fields of a create-event reply. Both stay null when the reply omits them.
    /// </summary>
    public class CreateEventResponse
    {
        ///<summary>
        /// Error Message
        ///</summary>
        public string errorString { get; set; }

        ///<summary>
        /// Error ID
        ///</summary>
        public string errorId { get; set; }
    }
}
