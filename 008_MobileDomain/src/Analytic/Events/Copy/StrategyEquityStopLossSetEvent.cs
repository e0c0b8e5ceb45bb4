/*
 * Describes setting an equity stop loss on a strategy, with its value in follower currency.
 */
namespace Mobile.Domain.Analytic.Events.Copy;

public sealed record StrategyEquityStopLossSetEvent(
	long StrategyProviderId,
	DateTime CreationUtcTime,
	decimal Roi,
	decimal Leverage,
	string DepositCurrency,
	bool IsLive,
	string Method,
	decimal EquityInFollowerCurrency,
	decimal EquityStopLossValueInFollowerCurrency)
	: IAnalyticEvent;
