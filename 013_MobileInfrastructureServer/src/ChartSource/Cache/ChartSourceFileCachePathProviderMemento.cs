/*
 * Last-known trading account values, persisted so that cache paths can be built while account info
 * is unavailable.
 */
using Mobile.Domain.Persistence;

namespace Mobile.Infrastructure.Server.ChartSource.Cache;

public class ChartSourceFileCachePathProviderMemento : IRootMemento
{
    public long? GroupId { get; set; }

    public long? PriceStreamId { get; set; }

    public string EnvironmentName { get; set; }

    public string BrokerName { get; set; }
}
