/*
 * Base for every command reply; on receipt CorrelationId is set to the Guid that SendCommand
 * returned.
 */
using Elmebex.Wacs.Api.Model;
using System;

namespace Elmebex.Wacs.Api
{
    [Serializable]
    public class WacsControlCommandResponse
    {
        public int SiteId { get; set; }
        public WacsCommandResult Result { get; set; }
        public System.Guid CorrelationId { get; set; }
    }
}
