/*
 * Contract for sending control commands addressed either by site id or by routing key, with
 * responses delivered through the ResponseReceived event.
 */
namespace Elmebex.Wacs.Api
{
    using System;

    public interface IWacsControlProvider
    {
        event Action<WacsControlCommandResponse> ResponseReceived;

        Guid? SendCommand(int siteId, WacsControlCommand command, string overrideUserName = "");
        Guid? SendCommand(string routingKey, WacsControlCommand command, string overrideUserName = "");
    }
}
