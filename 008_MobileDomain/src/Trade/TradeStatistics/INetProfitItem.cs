/*
 * Anything that exposes a net profit figure for trade statistics.
 */
namespace Mobile.Domain.Trade.TradeStatistics;

public interface INetProfitItem
{
	decimal NetProfit { get; }
}
