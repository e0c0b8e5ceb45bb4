/*
 * Supplies fixed timing settings for batching position recalculations: a minimum delay of 5
 * milliseconds and a scheduled tick count of 2.
 */
using Core.Container;
using Core.Tools.Extensions;
using System;

namespace Mobile.Infrastructure.Server.Repositories.Positions.Calculations
{
    [Export(typeof(IPositionRecalculationAggregationTimeProvider), InstanceKind.Single)]
    public class PositionRecalculationAggregationTimeProvider : IPositionRecalculationAggregationTimeProvider
    {
        public TimeSpan MinDelay => 5.Milliseconds();

        public int MaxScheduledTickCount => 2;
    }
}
