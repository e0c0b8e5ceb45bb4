using Mobile.Domain.ChartSource;

namespace Mobile.Infrastructure.Server.ChartSource;

public interface IAggregateResult
{
    /// <summary>
    /// The flushed bars, frozen.
    /// </summary>
    TrendBarsSourceData Result { get; }

    /// <summary>
    /// True when the last applied quote opened a new bar.
    /// </summary>
    bool IsNewBar { get; }
}
