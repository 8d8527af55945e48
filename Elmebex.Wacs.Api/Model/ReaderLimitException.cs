/*
 * Exception subtype that adds nothing, forwarding a code and message to WacsException.
 */
namespace Elmebex.Wacs.Api.Model
{
    public class ReaderLimitException : WacsException
    {
        public ReaderLimitException(string code, string message) : base(code, message)
        {
        }
    }
}
