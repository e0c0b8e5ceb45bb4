/*
 * Supplies the time span over which market depth subscriptions are aggregated.
 */
using System;

namespace Mobile.Infrastructure.Server.Repositories.MarketDepth;

public interface IMarketDepthSubscriptionAggregationIntervalProvider
{
	TimeSpan SubscriptionAggregationInterval { get; }
}
