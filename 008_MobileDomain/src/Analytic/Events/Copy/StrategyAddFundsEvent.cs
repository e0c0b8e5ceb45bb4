/*
 * Describes adding funds to a strategy, with amounts in the follower's currency, as an analytic
 * event.
 */
namespace Mobile.Domain.Analytic.Events.Copy;

public sealed record StrategyAddFundsEvent(
	long StrategyProviderId,
	DateTime CreationUtcTime,
	decimal Roi,
	decimal Leverage,
	string DepositCurrency,
	bool IsLive,
	string Method,
	decimal EquityInFollowerCurrency,
	decimal AmountInFollowerCurrency,
	string? StrategyName)
	: IAnalyticEvent;
