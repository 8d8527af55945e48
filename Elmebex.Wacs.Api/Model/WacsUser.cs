/*
 * An internal login model; its address is the base class's AUTH_URL, and its Key is the loginId.
 */
namespace Elmebex.Wacs.Api.Model
{
    using System;

    class WacsUser : WacsBase
    {
        public string loginId { get; set; }
        public string password { get; set; }
        public string oldPassword { get; set; }

        public override string Uri => AUTH_URL;
        public override string Key => loginId;

        public WacsUser() { }
    }
}
