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
		UnexpectedError
	}
}
