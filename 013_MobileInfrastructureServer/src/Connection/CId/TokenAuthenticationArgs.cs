/*
 * Carries the tokens and auto-login flag for token-based authentication.
 */
namespace Mobile.Infrastructure.Server.Connection.CId;

public record TokenAuthenticationArgs(string AuthToken, string InAppToken, bool IsAutoLoginNeededOnNextStart);
