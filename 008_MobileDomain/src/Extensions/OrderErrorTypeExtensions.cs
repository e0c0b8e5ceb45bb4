/*
 * Reduces server error codes to order error types.
 */
using Mobile.Domain.Trading;
using Mobile.Domain.Trading.Orders;

namespace Mobile.Domain.Extensions
{
	public static class OrderErrorTypeExtensions
	{
		/// <summary>
		/// Only two codes are mapped; every other code yields Unknown instead of throwing.
		/// </summary>
		public static OrderErrorType ToErrorType(this ErrorCode errorCode) => 
			errorCode switch
			{
				ErrorCode.TradeNoMoney => OrderErrorType.TradeNoMoney,
				ErrorCode.ShortSellingNotAllowed => OrderErrorType.ShortTradingNotAllowed,
				_ => OrderErrorType.Unknown,
			};

	}
}
