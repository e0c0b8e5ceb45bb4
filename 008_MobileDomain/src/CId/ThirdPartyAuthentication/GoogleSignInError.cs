using Mobile.Domain.Connection;

namespace Mobile.Domain.CId.ThirdPartyAuthentication;

/// <summary>
/// Google sign-in failed: either with a Google status code (kept for branching, e.g. 14 when the
/// sign-in result carried no account) or for a reason given as text.
/// </summary>
public class GoogleSignInError : Error
{
    public GoogleSignInError(int statusCode) : base($"Google sign-in statusCode: {statusCode}")
    {
        StatusCode = statusCode;
    }

    public GoogleSignInError(string reason) : base(nameof(GoogleSignInError), reason)
    {
    }

    public int? StatusCode { get; }
}
