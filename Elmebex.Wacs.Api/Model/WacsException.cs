/*
 * An exception carrying a string Code beside the message; Code is fixed at construction and has no
 * setter.
 */
namespace Elmebex.Wacs.Api.Model
{
    using System;

    [Serializable]
    public class WacsException : Exception
    {
        private string _code = string.Empty;
        public string Code { get => _code; }

        public WacsException(string code, string message) : base(message)
        {
            _code = code;
        }
    }
}
