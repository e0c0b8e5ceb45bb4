namespace Mobile.Domain.Trading
{
	/// <summary>
	/// Server error code. 
	/// </summary>
	public enum ErrorCode
	{
		/// <summary>
		/// Only Error is numbered (0) and the rest follow in order, so inserting a member renumbers
		/// every later code.
		/// </summary>
		Error = 0,
		InvalidData,
		TechProblem,
		AccountDisabled,
		TradeBadStops,
		TradeBadVolume,
		TradeMarketClosed,
		TradeDisable,
		TradeNoMoney,
		TradeOffQuotes,
		ReconciliationInProgress,
		BadExpirationDate,
		TooManyPositions,
		EntityNotFound,
		ShortSellingNotAllowed,
		ProtectionIsTooCloseToMarket,
		TradeTooManyReq,
		IncompleteProfile,
		MaxExposureReached,
		UnknownError,
		CtidAuthFailure,
		WorseGslNotAllowed,
		CidOaNewClientAuthFailure,
		EmailBlacklisted,
		ConnectionError
	}
}
