using Core.Tools.Threading.Asserts;
using Mobile.Domain.Context;
using Mobile.Domain.Symbols.TradingSessions;
using Mobile.Domain.Time;
using Mobile.ViewModels.Symbols.Info;

namespace Mobile.ViewModels.Tests;

/// <summary>
/// The overview's market-hours card: its futures dates are calculated from the symbol (each calculation disposes the
/// value before it), so a symbol without futures settings shows none, and the card closes with the overview.
/// </summary>
public class SymbolOverviewCardsTests
{
    [Fact]
    public void The_market_hours_card_of_a_symbol_without_futures_shows_no_dates_and_closes()
    {
        ThreadAssert.RegisterMainThread(Environment.CurrentManagedThreadId);
        var card = new SymbolOverviewMarketHoursCardViewModelFactory(null, (_, _) => null, (_, _) => null,
                Stub.Of<IActiveStateClockService>(), Stub.Of<ITradingSessionsCalculator>())
            .Create(Stub.Of<ISymbolContext>(("Value", TestSymbols.Create(bid: 1.1m, ask: 1.1002m))));

        Assert.Null(card.LastTradeDate);
        Assert.Null(card.ExpirationDate);
        Assert.False(card.IsVisible);
        card.Dispose();
    }
}
