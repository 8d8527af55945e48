using Elmebex.Wacs.Api;

namespace Elmebex.Wacs.Wave.TransactionServer
{
    /// <summary>
    /// Carries out a command received by WaveTSCommandReceiver; the response returned is sent
    /// back to the requester, and null sends nothing.
    /// </summary>
    interface IWaveTSControlCommandExecutor
    {
        WacsControlCommandResponse Execute(WacsControlCommand command);
    }
}
