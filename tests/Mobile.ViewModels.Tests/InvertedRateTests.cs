using Core.Tools.Threading.Asserts;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Symbols.Trend;
using Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards.Details;

namespace Mobile.ViewModels.Tests;

/// <summary>
/// The overview's inverted rate follows the quotes: a tick changes bid and ask together (its flags name both), and the
/// inverted bid (1 / ask) and ask (1 / bid) are recalculated from it.
/// </summary>
public class InvertedRateTests
{
    [Fact]
    public void A_tick_moves_the_inverted_rate()
    {
        ThreadAssert.RegisterMainThread(Environment.CurrentManagedThreadId);
        var symbol = TestSymbols.Create(bid: 1.25m, ask: 1.25m);
        var rate = new InvertedRateViewModel(symbol, new InvertedRateFormatService());
        Assert.Equal("0.800000", rate.Bid.Value);

        symbol.UpdateBid(new Quote(symbol.DigitsInfo, 1.6m), TrendDirection.Up);
        symbol.UpdateAsk(new Quote(symbol.DigitsInfo, 2m), TrendDirection.Up);
        symbol.RaiseQuotesChangedEvent(new QuoteChangedFlags { WasBidChanged = true, WasAskChanged = true });

        Assert.Equal("0.500000", rate.Bid.Value);
        Assert.Equal("0.625000", rate.Ask.Value);
        rate.Dispose();
    }
}
