/*
 * Works out which date ranges still need requesting for a period, given a cache already sorted by
 * the caller.
 */
using Core.Protobuf.Server.Common;

namespace Mobile.Infrastructure.Server.Repositories.Deals;

public interface IMergeWithCacheRequestDatesCalculator
{
    IEnumerable<(DateTime from, DateTime to)> GetRangesForRequests(DateTime from, DateTime to, ProtoLightClosingDeal[] sortedCache);
}
