/*
 * Parameters of a WAVE event rule action, sent as JSON; any field the caller leaves alone goes out
 * with the default set here.
 */
using System.Collections.Generic;

namespace Elmebex.Wacs.Wave.Api.Model
{
    public class ActionParams
    {
        /* Optional */
        /* Device ID: dry relay */
        public List<string> additionalResources { get; set; }
        /// <summary>
        /// Starts true, like allUsers in both Metadata classes.
        /// </summary>
        public bool allUsers { get; set; } = true;
        public bool needConfirmation { get; set; }
        public int recordAfter { get; set; }
        public bool useSource { get; set; }

        public int durationMs { get; set; } = 5000; //buzzerAction
        public bool forced { get; set; } = true; //popupAction

        /// <summary>
        /// SoftTriggerActionParam defaults this to authBasic instead.
        /// </summary>
        public string authType { get; set; } = "authBasicAndDigest";
        public bool playToClient { get; set; } = true;
        public string streamQuality { get; set; } = "highest";
        public int fps { get; set; } = 10;
        public int recordBeforeMs { get; set; } = 1000;
    }
}
