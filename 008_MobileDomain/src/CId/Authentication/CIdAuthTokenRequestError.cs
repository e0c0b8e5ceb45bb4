/*
 * Failure reasons for an auth token request; zero is Unknown, the default.
 */
namespace Mobile.Domain.CId.Authentication;

public enum CIdAuthTokenRequestError
{
	Unknown = 0,
	Timeout = 1,
	AuthenticationFailure = 2,
	TraderAccountNotFound = 3,
	CServerIsNotReachable = 4,
}
