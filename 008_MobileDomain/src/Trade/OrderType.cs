namespace Mobile.Domain.Trade
{
	/// <summary>
	/// Order type.
	/// </summary>
	public enum OrderType
	{
		/// <summary>
		/// Open or closed order which were executed immediately.
		/// MARKET - only market execution
		/// </summary>
		Market,
		
		/// <summary>
		/// Open or closed order which were executed immediately but with restriction on price deviation.
		/// MARKET_RANGE - market execution with price deviation protection
		/// </summary>
		MarketRange,

		/// <summary>
		/// Pending execution LIMIT order.
		/// LIMIT - If it is BUY LIMIT order (the price is lower from the current market one) it will be executed near/below the specified price otherwise it will be immediately executed.
		/// If it is SELL LIMIT order (the price is lower from the current market one) it will be immediately executed otherwise it will executed near/above the specified price.
		/// </summary>
		Limit,
		
		/// <summary>
		/// Pending execution STOP order.
		/// STOP - It works in the opposite way to Limit order.
		/// </summary>
		Stop,
		
		/// <summary>
		/// Pending execution STOP_LOSS_TAKE_PROFIT order.
		/// This type of order could be created or modified only with StopLoss or LanmeTor parameters as price.
		/// </summary>
		StopLossLanmeTor,
		
		/// <summary>
		/// Order automatically created during Stop Out event.
		/// </summary>
		StopOut,

		/// <summary>
		/// Pending execution LIMIT order.
		/// STOP_LIMIT - It works in the opposite way to Market order. When the price reach specified price, the limit order is executed.
		/// </summary>
		StopLimit,

		/// <summary>
		/// Type defines that the order could be triggered after market opens. This type is supported only for pending order in US matket.
		/// </summary>
		MarketOnOpen,
		FillOrKill = 8,
		AtMarketWithPriceProtection,
	}
}
