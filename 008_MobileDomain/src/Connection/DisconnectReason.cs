namespace Mobile.Domain.Connection {
	/// <summary>
	/// Manually is 0, so a default value reads as a manual disconnect; order sets the values.
	/// </summary>
	public enum DisconnectReason {
		Manually,
		ConnectionError,
		SlowConnection,
		LostCIdConnection,
		Timeout,
		MaintenancePeriodStarted,
		MaintenancePeriodEnded,
		NetworkStateChanged,
		SymbolRenamed,
		ConnectionIsNotAllowed,
		UserRegionChanged,
		CServerIsNotReachable,
		TraderAccountLoginDisabled,
		Exception,
		FailedToAuthToAnyAccount,
		TradingConnectionTriedAllEndpointsAndFailed,
		TokenExpired,		
		AlreadyLoggedIn,
		UnexpectedDisconnect,
		Error,
		UnexpectedError,
		AccountDisabled = TraderAccountLoginDisabled,
		AccountNotBelongToCurrentBroker = 21,
		AuthenticationException = 22,
		AuthenticationTimeout = 23,
		ConnectionClosed = 24,
		Forced = 25,
		InvalidDesiredAccount = 26,
		NoAccountStored = 27,
		ResetCredentialsError = 28,
		UnknownTraderAccount = 29,
		UserInitiated = 30,
	}
}
