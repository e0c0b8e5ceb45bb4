/*
 * Aggregated position state provider that also lets callers switch aggregation mode on or off.
 */
using Mobile.Domain.Trading.Positions.Aggregation;

namespace Mobile.ViewModels.Persistence
{
    public interface IMobileAggregatedPositionModeService :
        IAggregatedPositionStateProvider
    {
        void SetAggregationMode(bool isAggregatedModeEnabled);
    }
}
