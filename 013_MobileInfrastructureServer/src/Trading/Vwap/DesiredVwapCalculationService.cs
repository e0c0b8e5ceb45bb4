using Core.Container;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.Trading.Parameters;
using Mobile.Domain.Traders;

namespace Mobile.Infrastructure.Server.Trading.Vwap;

/// <summary>
/// The price the trader expects to fill at: with live data (a ticket's or a close's current price) the symbol's
/// current quote of the side that fills the order, the ask for a buy and the bid for a sell; none before that quote
/// has come. With cached data (none) no desired VWAP is sent and the server fills at market.
/// </summary>
[Export(typeof(IDesiredVwapCalculationService))]
public sealed class DesiredVwapCalculationService : IDesiredVwapCalculationService
{
    public decimal? CalculateDesiredVwap(ISymbol symbolModel, TradeSide tradeSide, Size size, VwapCalculationMode vwapCalculationMode)
    {
        if (vwapCalculationMode != VwapCalculationMode.LiveData)
        {
            return null;
        }

        var quote = tradeSide == TradeSide.Buy ? symbolModel.Ask : symbolModel.Bid;
        return quote?.Value;
    }
}
