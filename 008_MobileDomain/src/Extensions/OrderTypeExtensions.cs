/*
 * Localized display names and stop classification for order types.
 */
using System;
using Mobile.Domain.Trade;
using Mobile.LocalizedStrings;

namespace Mobile.Domain.Extensions
{
	public static class OrderTypeExtensions
	{
		/// <summary>
		/// Any unlisted type throws ArgumentOutOfRangeException carrying the name and value.
		/// </summary>
		public static string ToLocalizedString(this OrderType orderType) =>
			orderType switch
			{
				OrderType.Market => MobileStrings.Market,
				OrderType.Limit => MobileStrings.Limit,
				OrderType.Stop => MobileStrings.Stop,
				OrderType.StopLimit => MobileStrings.StopLimit,
				OrderType.MarketRange => MobileStrings.MarketRange,
				OrderType.StopLossLanmeTor => MobileStrings.StopLossLanmeTor,
				OrderType.StopOut => MobileStrings.StopOut,
				OrderType.MarketOnOpen => MobileStrings.Orders_MarketOnOpen,
				_ => throw new ArgumentOutOfRangeException($"{nameof(orderType)}: {orderType}"),
			};

		/// <summary>
		/// StopOut counts as a stop order, but MarketRange and StopLossLanmeTor do not.
		/// </summary>
		public static bool IsStopOrder(this OrderType orderType) =>
			orderType is OrderType.Stop or OrderType.StopOut or OrderType.StopLimit;
	}
}
