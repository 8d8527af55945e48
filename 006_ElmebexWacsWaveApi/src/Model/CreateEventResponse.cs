using Newtonsoft.Json.Linq;


namespace Elmebex.Wacs.Wave.Api.Model
{
    public class CreateEventResponse
    {
        ///<summary>
        /// Error Message
        ///</summary>
        string errorString { get; set; }

        ///<summary>
        /// Error ID
        ///</summary>
        string errorId { get; set; }
    }
}
