/*
 * Captures applied strategy filter choices as an immutable analytic event.
 */
using Mobile.Domain.Copy.Roi;
using Mobile.Domain.Copy.StrategyProviders.Filter.Options;

namespace Mobile.Domain.Analytic.Events.Copy;

/// <summary>
/// Fees are plain decimals; other criteria reuse the filter option types.
/// </summary>
public sealed record StrategiesFilterAppliedEvent(
	StrategyProviderAccountType AccountType,
	StrategyAge Age,
	StrategyRoi Roi,
	StrategyRoiPeriod RoiPeriod,
	StrategyFollowersAmount FollowersAmount,
	StrategyFundsInManagement FundsInManagement,
	decimal CommissionRate,
	decimal ManagementFee,
	decimal PerformanceFee)
	: IAnalyticEvent;
