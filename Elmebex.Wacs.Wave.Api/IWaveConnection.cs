/*
 * Contract to connect and to send a resource request with a JSON body and method, yielding a typed
 * result.
 */
namespace Elmebex.Wacs.Wave.Api
{
    using Elmebex.Wacs.Wave.Api.Model;

    public interface IWaveConnection
    {
        bool Connect();
        T Execute<T>(string resource, object JSON, Model.WaveRestAPIConstant.Method method);
    }
}
