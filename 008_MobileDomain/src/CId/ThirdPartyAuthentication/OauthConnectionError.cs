using Mobile.Domain.Connection;

namespace Mobile.Domain.CId.ThirdPartyAuthentication;

/// <summary>
/// A third-party sign-in could not reach its provider because of a network error. Identified by
/// its type rather than by any message text.
/// </summary>
public class OauthConnectionError : Error
{
    public OauthConnectionError() : base(nameof(OauthConnectionError))
    {
    }
}
