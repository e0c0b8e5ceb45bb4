/*
 * Gives the minimum delay and the maximum scheduled tick count for aggregating position
 * recalculation.
 */
namespace Mobile.Infrastructure.Server.Repositories.Positions.Calculations;

public interface IPositionRecalculationAggregationTimeProvider
{
	TimeSpan MinDelay { get; }
	int MaxScheduledTickCount { get; }
}
