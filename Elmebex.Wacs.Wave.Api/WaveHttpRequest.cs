/*
 * Payload of WaveTSHttpListener.RequestReceived: the query param plus the matching event rules as
 * JSON.
 */
namespace Elmebex.Wacs.Wave.Api
{
    public class WaveHttpRequest
    {
        public string param { get; set; }
        public string JsonString { get; set; }
    }
}
