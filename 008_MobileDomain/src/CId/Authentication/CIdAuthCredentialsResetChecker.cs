using Core.Container;
using Mobile.Domain.Connection;

namespace Mobile.Domain.CId.Authentication;

/// <summary>
/// The stored credentials are dropped only when the account server refuses them: the token is
/// unknown or revoked, the account does not exist, or the password is wrong. Timeouts and
/// connection errors keep them, so a later attempt can succeed.
/// </summary>
[Export(InstanceKind.Singleton, typeof(ICIdAuthCredentialsResetChecker))]
public class CIdAuthCredentialsResetChecker : ICIdAuthCredentialsResetChecker
{
    private static readonly HashSet<string> _credentialsRefusedErrorCodes =
    [
        "CH_ACCESS_DENIED",
        "CH_CTID_NOT_FOUND",
        "CH_PASSWORD_INVALID",
    ];

    public bool ShouldResetCredentials(Error error)
    {
        return error?.ErrorCode != null && _credentialsRefusedErrorCodes.Contains(error.ErrorCode);
    }
}
