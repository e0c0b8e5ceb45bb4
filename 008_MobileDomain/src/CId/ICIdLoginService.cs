/*
 * Settable login state: an auto-login flag, two nullable tokens and a nullable profile, with
 * change events only for the flag and AuthToken.
 */
using System;
using Mobile.Domain.CId.Account;

namespace Mobile.Domain.CId
{
    public interface ICIdLoginService
    {
        bool IsAutoLoginNeeded { get; set; }
        string? AuthToken { get; set; }
        string? InAppToken { get; set; }
        ICIdUserProfile? UserProfile { get; set; }
        event Action IsAutoLoginNeededChanged;
        event Action AuthTokenChanged;
    }
}
