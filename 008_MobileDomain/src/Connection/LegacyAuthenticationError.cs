/*
 * Lists legacy auth errors; implicit values run 0 to 11 and the pinned 12 to 17 continue that run.
 * NeedToAuthenticateApplication is 16 here but 10 in AuthenticationError.
 */
namespace Mobile.Domain.Connection
{
	public enum LegacyAuthenticationError
	{
		Unknown,
		Failed,
		Disconnected,
		AccountDisabled,
		CantRouteRequest,
		AccountNotFound,
		ProxyConnectionFailed,
		ProxyAuthenticationFailed,
		TokenRevoked,
		AccessDenied,
		SameTraderLogin,
		NoAccount,
		AccountNotAuthorized = 12,
		InvalidCredentials = 13,
		InvalidRedirectPath = 14,
		InvalidServer = 15,
		NeedToAuthenticateApplication = 16,
		TraderLoginNotFound = 17,
	}
}
