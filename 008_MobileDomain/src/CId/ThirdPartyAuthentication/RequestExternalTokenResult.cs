/*
 * Result of requesting a token from an external sign-in provider, plus the error types it may
 * carry.
 */
using Mobile.Domain.Connection;
using Mobile.Domain.Promises;

namespace Mobile.Domain.CId.ThirdPartyAuthentication;

/// <summary>
/// Derives from PromiseResult rather than ServerResult, so it keeps its own Error property.
/// </summary>
public class RequestExternalTokenResult : PromiseResult
{
    public RequestExternalTokenResult(bool succeed, string? token, Error? error) : base(succeed)
    {
        Token = token;
        Error = error;
    }

    public string? Token { get; }

    public Error? Error { get; }
}

public class GoogleApiError : Error
{
    /// <summary>
    /// The numeric code goes into the message and also stays readable as GoogleErrorCode.
    /// </summary>
    public GoogleApiError(int googleErrorCode) : base($"Google errorCode: {googleErrorCode}")
    {
        GoogleErrorCode = googleErrorCode;
    }

    public int GoogleErrorCode { get; }
}

public class RequestCanceledError : Error
{
    /// <summary>
    /// Carries no message; identify it by its type.
    /// </summary>
    public RequestCanceledError() : base(string.Empty)
    {
    }
}
