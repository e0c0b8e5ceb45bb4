namespace Mobile.Domain.Trade
{
	/// <summary>
	/// Type of Pending order: Limit or Stop or StopLimit
	/// </summary>
	public enum PendingOrderType
	{
		/// <summary>
		/// Pending execution LIMIT order.
		/// LIMIT - If it is BUY LIMIT order (the price is lower from the current market one) it will be executed near/below the specified price
		/// otherwise it will be immediately executed.
		/// If it is SELL LIMIT order (the price is lower from the current market one) it will be immediately executed otherwise it will executed near/above
		/// the specified price.
		/// </summary>
		Limit,

		/// <summary>
		/// Pending execution STOP order.
		/// STOP - It works in the opposite way to Limit order.
		/// </summary>
		Stop,

		/// <summary>
		/// Pending execution LIMIT order.
		/// STOP_LIMIT - It works in the opposite way to Market order.
		/// When the price reaches specified price, the limit order is placed.
		/// </summary>
		StopLimit,

		/// <summary>
		/// Type defines that the order could be triggered after market opens. This type is supported only for pending order in US matket.
		/// </summary>
		MarketOnOpen
	}
}
