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
		ConnectionError,
		AccountBanned = AccountDisabled,
		NotEnoughMoney = TradeNoMoney,
		BadStopLoss = TradeBadStops,
		BadLanmeTor = TradeBadStops,
		BadQuantity = TradeBadVolume,
		MarketClosed = TradeMarketClosed,
		NoQuotes = TradeOffQuotes,
		TooManyRequests = TradeTooManyReq,
		Invalid = InvalidData,
		TradingBlocked = TradeDisable,
		InvalidCredentials = 25,
		NoErrors = 26,
		AmendRejected = 27,
		PriceUpdated = 28,
		BadPrice = 29,
		Timeout = 30,
		UpdateAppRequired = 31,
		ServerIsDisconnected = 32,
		CHMaxLevelSubscribedMarketDepthReached = 33,
		CHSymbolHasBeenDisabled = 34,
		CHSymbolsWereDisabled = 35,
		ConnectionClosedWithSuggestion = 36,
		PartnerAlreadyExists = 37,
		PositionLockedByBroker = 38,
		PositionLockedByProvider = 39,
		NoMoney = TradeNoMoney,
		ERROR_NOT_ENOUGH_BALANCE = TradeNoMoney,
	}
}
