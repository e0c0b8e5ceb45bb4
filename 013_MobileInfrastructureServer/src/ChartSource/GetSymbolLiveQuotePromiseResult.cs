/*
 * Result of the live-quote request: a success flag and the chart quote, which is null when the
 * request timed out.
 */
using Mobile.Domain.Promises;
using Mobile.Domain.ChartSource;

namespace Mobile.Infrastructure.Server.ChartSource;

public class GetSymbolLiveQuotePromiseResult : PromiseResult
{
    public GetSymbolLiveQuotePromiseResult(bool succeed, ChartQuote? chartQuote)
        : base(succeed)
    {
        ChartQuote = chartQuote;
    }

    public ChartQuote? ChartQuote { get; }
}
