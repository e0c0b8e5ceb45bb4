using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Core.Container;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols;
using Mobile.Domain.TrendBars;
using Mobile.Infrastructure.Server.Repositories.TrendBars;
using Mobile.ViewModels.Apps.TradeApp.History.DealDetails.Cards.Closing.Services;

namespace Mobile.Infrastructure.Services.TrendBars;

/// <summary>
/// Asks the trading server for the bars of the range (standard bars, not Heikin-Ashi) and keeps the
/// finished bars and the live one that fall in it.
/// </summary>
[Export(typeof(IGetHistoricalTrendBarsService))]
public sealed class GetHistoricalTrendBarsService : IGetHistoricalTrendBarsService
{
    private readonly IGetHistoricalTrendBarsFromServerPromiseFactory _promiseFactory;

    public GetHistoricalTrendBarsService(IGetHistoricalTrendBarsFromServerPromiseFactory promiseFactory)
    {
        _promiseFactory = promiseFactory;
    }

    public async Task<TrendBar[]> Get(ISymbol symbol, GetHistoricalTrendBarsRequestArguments arguments, CancellationToken cancellationToken)
    {
        HistoricalTrendBarsPromiseResult result = await _promiseFactory
            .Create(false, symbol, arguments.TimeFrame, arguments.From, arguments.To, (uint)arguments.CountLimit, cancellationToken)
            .Begin();
        if (!result.Succeed)
        {
            return [];
        }

        return result.TrendBars.Append(result.LiveTrendBar)
            .Where(bar => bar != null && bar.OpenDateTime.DateTime <= arguments.To)
            .TakeLast(arguments.CountLimit)
            .ToArray();
    }
}
