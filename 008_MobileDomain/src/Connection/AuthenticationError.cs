/*
 * Lists authentication errors; AccountIsDisabled aliases AccountDisabled (3), and the last three
 * members are pinned to 8, 9 and 10.
 */
namespace Mobile.Domain.Connection
{
	public enum AuthenticationError
	{
		Unknown,
		Failed,
		Disconnected,
		AccountDisabled,
		TokenExpired,
		AlreadyLoggedIn,
		TokenInvalid,
		SessionInvalid,
		AccountIsDisabled = AccountDisabled,
		BrokerIsNotAvailable = 8,
		InvalidTraderLogin = 9,
		NeedToAuthenticateApplication = 10,
	}
}
