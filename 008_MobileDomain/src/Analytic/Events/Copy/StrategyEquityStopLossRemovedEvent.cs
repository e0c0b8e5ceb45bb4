/*
 * Describes removing an equity stop loss from a strategy, keeping its last value in follower
 * currency.
 */
namespace Mobile.Domain.Analytic.Events.Copy;

public sealed record StrategyEquityStopLossRemovedEvent(
	long StrategyProviderId,
	DateTime CreationUtcTime,
	decimal Roi,
	decimal Leverage,
	string DepositCurrency,
	bool IsLive,
	string Method,
	decimal EquityInFollowerCurrency,
	decimal LastEquityStopLossValueInFollowerCurrency)
	: IAnalyticEvent;
