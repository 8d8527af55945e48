/*
 * Lists authentication outcomes; only Success is pinned to 0, and each later member takes the
 * previous member's value plus one.
 */
namespace Elmebex.Wacs.Api
{
    public enum AuthResponseCode
    {
        Success = 0, 
        UnAuthorized, 
        RequestTimedOut,
        InvalidToken,
        FailedWithUnknowResult,
        LicenseError,
        RequirePasswordChange,
        Unknown,
        RestrictByConsecutiveFailure,
        EmptyPassword
    }
}
