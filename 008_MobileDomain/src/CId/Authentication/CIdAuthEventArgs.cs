/*
 * Immutable positional record of the data that accompanies an authentication event, compared by
 * value.
 */
namespace Mobile.Domain.CId.Authentication
{
    public record CIdAuthEventArgs(
        string OneTimeAuthToken,
        CIdAuthMethod AuthMethod,
        string ClientAgent,
        long UserId,
        string Email,
        string PreferredLanguage,
        bool IsFirstAuthentication,
        string InAppToken);
}
