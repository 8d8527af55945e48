/*
 * Action parameters for a soft-trigger event rule, sent as JSON. Besides the fields shared with
 * ActionParams, it adds popup text, an HTTP method and a URL.
 */
using Newtonsoft.Json;

namespace Elmebex.Wacs.Wave.Api
{
    /// <summary>
    /// ActionParam for SoftTrigger EventRule
    /// </summary>
    public class SoftTriggerActionParam
    {
        public string text { get; set; }
        public bool needConfirmation { get; set; }
        public bool allUsers { get; set; } = true;
        /// <summary>
        /// Defaults to authBasic, while ActionParams defaults to authBasicAndDigest.
        /// </summary>
        public string authType { get; set; } = "authBasic";
        public int durationMs { get; set; } = 5000;
        public bool forced { get; set; } = true;
        public int fps { get; set; } = 10;
        public string httpMethod { get; set; } = "POST";
        public bool playToClient { get; set; } = true;
        public int recordAfter { get; set; }
        public int recordBeforeMs { get; set; } = 1000;
        public string streamQuality { get; set; } = "highest";
        public bool useSource { get; set; }
        /// <summary>
        /// Has no default. Until it is set it stays null, and Execute's serializer leaves it out.
        /// </summary>
        public string url { get; set; }
    }
}
