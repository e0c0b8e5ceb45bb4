/*
 * Pairs trend bar data with an IsNewBar flag; both are set once by the constructor and are
 * read-only.
 */
using Mobile.Domain.ChartSource;

namespace Mobile.Infrastructure.Server.ChartSource;

public class AggregateResult : IAggregateResult
{
    public AggregateResult(TrendBarsSourceData result, bool isNewBar)
    {
        Result = result;
        IsNewBar = isNewBar;
    }

    public TrendBarsSourceData Result { get; }

    public bool IsNewBar { get; }
}
