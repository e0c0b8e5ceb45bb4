/*
 * Exposes whether aggregated mode is enabled, with a Changed event that carries a bool.
 */
using System;

namespace Mobile.Domain.Trading.Positions.Aggregation
{
    public interface IAggregatedPositionStateProvider
    {
        bool IsAggregatedModeEnabled { get; }

        event Action<bool> Changed;
    }
}
