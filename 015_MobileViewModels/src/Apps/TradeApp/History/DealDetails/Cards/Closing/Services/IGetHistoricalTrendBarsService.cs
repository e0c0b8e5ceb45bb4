using System.Threading;
using System.Threading.Tasks;
using Mobile.Domain.Symbols;
using Mobile.Domain.TrendBars;

namespace Mobile.ViewModels.Apps.TradeApp.History.DealDetails.Cards.Closing.Services;

/// <summary>
/// The server's trend bars of a symbol for the given time frame and range, oldest first, at most
/// CountLimit of them (the latest); empty when the request fails.
/// </summary>
public interface IGetHistoricalTrendBarsService
{
    Task<TrendBar[]> Get(ISymbol symbol, GetHistoricalTrendBarsRequestArguments arguments, CancellationToken cancellationToken);
}
