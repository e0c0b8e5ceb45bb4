/*
 * Checks the depth of market page and the views fed by the order book. The page test hands the
 * page an object that is both the subscription factory and the subscription, then reads what it
 * was given and whether it was disposed. The other two tests change a MarketDepthModel on one
 * thread and wait on queue dispatchers until their queued work has run. They record the thread of
 * each change notification to show it arrived on the UI thread.
 */
using Core.Container;
using Core.Tools;
using Core.Tools.Cancellation;
using Core.Tools.Threading;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Application.Events;
using Mobile.Domain.Localization;
using Mobile.Domain.Context;
using Mobile.Domain.Promises;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.MarketDepth;
using Mobile.Domain.Symbols.Promises;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Symbols.Quotes.Vwap;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Apps.TradeApp.MarketDepth;
using Mobile.ViewModels.Apps.TradeApp.Orders;
using Mobile.ViewModels.Apps.TradeApp.MarketWatch.MarketDepth.QuoteSubscription;
using Mobile.ViewModels.Apps.TradeApp.SymbolQuickInfo;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Symbols.Trade.Quotes;
using Mobile.ViewModels.Symbols.Vwap.ValueSources.ContextWrappers;
using Mobile.ViewModels.Controls.ActionButton;
using Mobile.ViewModels.Validation;

namespace Mobile.ViewModels.Tests;

/// <summary>
/// The depth of market page keeps its symbol's depth subscribed from its initialisation until it closes, so its
/// levels follow the book whatever the page it was opened from does.
/// </summary>
public class MarketDepthPageTests
{
    [Fact]
    public async Task The_page_holds_a_depth_subscription_of_its_symbol_while_it_is_open()
    {
        ThreadAssert.RegisterMainThread(Environment.CurrentManagedThreadId);
        InfrastructureServices.MainThreadDispatcher ??= Stub.Of<IMainThreadDispatcher>();
        var symbol = TestSymbols.Create(bid: 1.1m, ask: 1.1002m);
        var subscriptions = new DepthSubscriptions();
        // The symbol repository reports itself ready and answers GetSymbolModelById with symbol.
        // The last argument is the recording factory.
        var page = new MarketDepthPageViewModel(Stub.Of<IMainThreadDispatcher>(), new PrivateCancellationTokenFactory(),
            Stub.Of<ICreateOrderActionButtonViewModelFactory>(("Create", Stub.Of<IActionButtonViewModel>())),
            Stub.Of<IMarketDepthItemsCollectionViewModelFactory>(),
            Stub.Of<ISymbolRepository>(("IsReady", true), ("GetSymbolModelById", Promise.WithResult(new GetSymbolModelPromiseResult(symbol)))),
            new ValidationAdapterFactory(Stub.Of<ICurrentCultureService>(("CurrentCultureChangedEvent", new Event<ICurrentCultureChangedListener>()))),
            subscriptions);

        await ((IInitializableViewModel)page).InitializeAsync(new MarketDepthViewModelParameter { SymbolId = symbol.Id, SymbolName = symbol.Name });
        // Passes only if the page's subscription state was already true when it called Create.
        Assert.Same(symbol, subscriptions.Symbol);
        Assert.False(subscriptions.Released);

        // Disposing the page disposes the subscription that Create returned.
        page.Dispose();
        Assert.True(subscriptions.Released);
    }

    /// <summary>
    /// The book changes on the main thread; the rows that the depth card and page show follow it on the UI thread.
    /// </summary>
    [Fact]
    public async Task A_depth_update_reaches_the_shown_rows_on_the_UI_thread()
    {
        using var uiThread = new QueueThreadDispatcher("ui", ThreadKind.Nontrivial);
        var symbol = TestSymbols.Create(bid: 1.1m, ask: 1.1002m);
        // Asks sort low to high and bids high to low, so each side's best price comes first.
        var asks = new MarketDepthModel(symbol, Comparer<decimal>.Default);
        var bids = new MarketDepthModel(symbol, Comparer<decimal>.Create((a, b) => b.CompareTo(a)));
        var container = new ExportContainer([typeof(MarketDepthPageViewModel).Assembly]);
        container.RegisterInstance<IUIThreadDispatcher>(uiThread);
        // The second argument of GetMarketDepthForSymbol is the quote type, and it picks which
        // model is returned.
        container.RegisterInstance(Stub.Of<IMarketDepthRepository>(("GetMarketDepthForSymbol",
            (Func<object[], object>)(arguments => (MarketDepthQuoteType)arguments[1] == MarketDepthQuoteType.Ask ? asks : bids))));
        using var collection = container.Resolve<IMarketDepthItemsCollectionViewModelFactory>().Create(symbol);
        var changedOn = new List<int>();
        collection.Items.CollectionChanged += (_, _) => changedOn.Add(Environment.CurrentManagedThreadId);

        // Two ask levels and no bids: 1.1002 for 500,000 and 1.1003 for 1,000,000.
        asks.UpdateMarketDepth(new DepthEvent([new DepthQuote(1, 1.1002m, 500_000m), new DepthQuote(2, 1.1003m, 1_000_000m)], []));
        var uiThreadId = 0;
        // Queued after the work the update posted, so once it runs the rows have changed. It also
        // records the UI thread's id, and the wait fails after five seconds.
        await uiThread.ExecuteAsync(() => uiThreadId = Environment.CurrentManagedThreadId, "test").WaitAsync(TimeSpan.FromSeconds(5));

        // The two ask levels give two rows with the cheaper one first, so row 1 holds the
        // 1,000,000 level.
        Assert.Equal(2, collection.Items.Count);
        Assert.Equal(1_000_000m, collection.Items[1].AskViewModel.Volume);
        Assert.NotEmpty(changedOn);
        Assert.All(changedOn, threadId => Assert.Equal(uiThreadId, threadId));
    }

    /// <summary>
    /// The quick-trade card's prices are the book's volume-weighted ones for the card's size (the spot quote while a
    /// side is empty): the book changes on the main thread, and the prices follow it on the UI thread, whose sources
    /// they are.
    /// </summary>
    [Fact]
    public async Task A_depth_update_reaches_the_quick_trade_prices_of_the_size_on_the_UI_thread()
    {
        using var mainThread = new QueueThreadDispatcher("main", ThreadKind.Nontrivial);
        using var uiThread = new QueueThreadDispatcher("ui", ThreadKind.Nontrivial);
        var symbol = TestSymbols.Create(bid: 1.1m, ask: 1.1002m);
        var asks = new MarketDepthModel(symbol, Comparer<decimal>.Default);
        var bids = new MarketDepthModel(symbol, Comparer<decimal>.Create((a, b) => b.CompareTo(a)));
        // The volume-weighted source subscribes to depth through the manager and reads the same
        // two models. Its main and UI dispatchers are the two queues.
        var vwap = new VwapWithSpotQuoteFallbackValueSourceFactory(new ConvertSizeToVolumeValueSourceFactory(null), new VwapCalculationService(),
            new Lazy<IMarketDepthSubscriptionManager>(Stub.Of<IMarketDepthSubscriptionManager>(("Subscribe", Stub.Of<ISubscription>()))),
            new Lazy<IMarketDepthRepository>(Stub.Of<IMarketDepthRepository>(("GetMarketDepthForSymbol",
                (Func<object[], object>)(arguments => (MarketDepthQuoteType)arguments[1] == MarketDepthQuoteType.Ask ? asks : bids)))),
            null, null, mainThread, uiThread);
        SymbolTradeQuotesViewModel quotes = null;
        // Built on the main thread, where it is also disposed at the end. The size is 1,000,000 in
        // volume.
        await mainThread.ExecuteAsync(() => quotes = new SymbolTradeQuotesViewModel(new SymbolContext(symbol),
            new SizeContext(Size.FromVolume(1_000_000m, 100_000m), DefaultOrderSizeGroup.QuickTradePanel), new VwapQuoteValueSourceFactory(vwap), uiThread), "test");
        var changedOn = new List<int>();
        quotes.PropertyChanged += (_, _) => changedOn.Add(Environment.CurrentManagedThreadId);

        // For 1,000,000, the ask averages 500,000 at 1.1002 and 500,000 of the 1.1004 level:
        // (550,100 + 550,200) / 1,000,000 = 1.1003. The bid side stays empty, so the bid is the
        // spot 1.1.
        await mainThread.ExecuteAsync(() => asks.UpdateMarketDepth(new DepthEvent([new DepthQuote(1, 1.1002m, 500_000m), new DepthQuote(2, 1.1004m, 1_000_000m)], [])), "test");
        var uiThreadId = 0;
        // Work can hop from one queue to the other. A marker on the UI queue, then the main queue,
        // then the UI queue again lets each hop finish, and the last marker leaves uiThreadId set
        // to the UI thread.
        foreach (var dispatcher in new IThreadDispatcher[] { uiThread, mainThread, uiThread })
        {
            await dispatcher.ExecuteAsync(() => uiThreadId = Environment.CurrentManagedThreadId, "test").WaitAsync(TimeSpan.FromSeconds(5));
        }

        Assert.Equal((1.1m, 1.1003m), (quotes.Bid?.Value, quotes.Ask?.Value));
        Assert.NotEmpty(changedOn);
        Assert.All(changedOn, threadId => Assert.Equal(uiThreadId, threadId));
        await mainThread.ExecuteAsync(quotes.Dispose, "test");
    }

    private sealed class DepthSubscriptions : IDepthQuoteSubscriptionManagerFactory, IDepthQuoteSubscriber
    {
        public ISymbol Symbol { get; private set; }

        public bool Released { get; private set; }

        public IDepthQuoteSubscriber Create(IValueSourcePerDependency<ISymbol> symbolModelValueSource, IValueSourcePerDependency<bool> subscriptionState)
        {
            // Records the symbol only when the subscription state is true at creation, and returns
            // itself as the subscriber.
            Symbol = subscriptionState.Value ? symbolModelValueSource.Value : null;
            return this;
        }

        /// <summary>
        /// Marks the page's release of its subscription.
        /// </summary>
        public void Dispose() => Released = true;
    }
}
