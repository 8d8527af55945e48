/*
 * Defines a license-specific exception that passes its code and message to WacsException's
 * constructor.
 */
using Elmebex.Wacs.Api.Model;

namespace Elmebex.Wacs.Api.Model {
    public class WacsLicenseException : WacsException {
        public WacsLicenseException(string code, string message) : base(code, message) { }
    }
}
