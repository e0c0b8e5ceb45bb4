using Core.Tools.Cancellation;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Async;
using Mobile.Domain.Context;
using Mobile.Domain.EconomicCalendar;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.TradingSessions;
using Mobile.Domain.Time;
using Mobile.ViewModels.Apps.TradeApp.News;
using Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Instrumentation.ValueStorage;
using Mobile.ViewModels.Symbols.Info;

namespace Mobile.ViewModels.Tests;

/// <summary>
/// The overview's market-hours card: its futures dates are calculated from the symbol (each calculation disposes the
/// value before it), so a symbol without futures settings shows none, and the card closes with the overview. The news
/// card hides when the new symbol has no main news item.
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

    [Fact]
    public void The_news_card_hides_when_the_new_symbol_has_no_news()
    {
        ThreadAssert.RegisterMainThread(Environment.CurrentManagedThreadId);
        ISymbol eurusd = TestSymbols.Create(bid: 1.1m, ask: 1.1002m), other = Stub.Of<ISymbol>(("Name", "XAUUSD"));
        var symbol = eurusd;
        Action symbolChanged = null;
        var news = Stub.Of<IMainNewsInfoProvider>(("IsReady", true),
            ("GetAsync", (Func<object[], object>)(args => Task.FromResult(args[0] == eurusd ? Stub.Of<IEconomicEventInfo>() : null))));
        var card = new SymbolOverviewNewsCardViewModel(
            Stub.Of<ISymbolContext>(("Value", (Func<object[], object>)(_ => symbol)), ("add_ValueChanged", (Func<object[], object>)(args => symbolChanged = (Action)args[0]))),
            news, Stub.Of<INewsInfoViewModelFactory>(("Create", Stub.Of<INewsInfoViewModel>())),
            new SingularAsyncOperationFactory((name, callback) => new SingularAsyncOperation(name, callback, new PrivateCancellationTokenFactory())),
            new MobileRelayCommandFactory(new Lazy<Services.Progress.IFullScreenProgressService>(() => null)), null);
        Assert.True(card.IsVisible);

        symbol = other;
        symbolChanged();

        Assert.False(card.IsVisible);
        Assert.Null(card.MainNewsInfoViewModel);
    }

    /// <summary>
    /// A card's storage set to nothing holds nothing and tells its listeners once.
    /// </summary>
    [Fact]
    public void A_card_storage_set_to_null_holds_null()
    {
        var storage = DummyStorage<string>.Create("expanded");
        var changes = 0;
        storage.Changed += () => changes++;

        storage.Value = null;

        Assert.Null(storage.Value);
        Assert.Equal(1, changes);
    }
}
