/*
 * Decides whether an order counts as pending.
 */
using Mobile.Domain.Trade;

namespace Mobile.Domain.Extensions
{
	public static class OrderExtensions
	{
		/// <summary>
		/// Any status other than Accepted gives false, and Accepted, the default, leaves only
		/// Limit, Stop, StopLimit and MarketOnOpen as pending.
		/// </summary>
		public static bool IsPending(this OrderType orderType, OrderStatus orderStatus = OrderStatus.Accepted)
		{
			if (orderStatus != OrderStatus.Accepted) 
			{
				return false;
			}

			return orderType is OrderType.Limit or OrderType.Stop or OrderType.StopLimit or OrderType.MarketOnOpen;
		}
	}
}
