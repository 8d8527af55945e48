/*
 * Marks a model that exposes a separate address for batch requests, as WacsEvent does.
 */
namespace Elmebex.Wacs.Api
{
    public interface ISupportBatchOperations
    {
        string BatchUri { get; }
    }
}
