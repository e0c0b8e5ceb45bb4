namespace Mobile.Domain.Connection
{
	/// <summary>
	/// Shares its first four members and values with AuthenticationError; later members differ.
	/// </summary>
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
	}
}
