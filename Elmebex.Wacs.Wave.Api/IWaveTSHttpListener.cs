/*
 * Contract for a listener that can be started, stopped and queried, and that raises
 * RequestReceived with each WaveHttpRequest.
 */
namespace Elmebex.Wacs.Wave.Api
{
    using Elmebex.Wacs.Wave.Api.Model;
    using System;

    public interface IWaveTSHttpListener
    {
        event Action<WaveHttpRequest> RequestReceived;
        void Start();
        void Stop();
        bool IsRunning { get; }
    }
}
