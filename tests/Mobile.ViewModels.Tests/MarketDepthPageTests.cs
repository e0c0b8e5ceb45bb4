using Core.Tools;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Application.Events;
using Mobile.Domain.Localization;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Promises;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Apps.TradeApp.MarketDepth;
using Mobile.ViewModels.Apps.TradeApp.Orders;
using Mobile.ViewModels.Apps.TradeApp.MarketWatch.MarketDepth.QuoteSubscription;
using Mobile.ViewModels.Apps.TradeApp.SymbolQuickInfo;
using Mobile.ViewModels.Base;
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
        var page = new MarketDepthPageViewModel(Stub.Of<IMainThreadDispatcher>(), new PrivateCancellationTokenFactory(),
            Stub.Of<ICreateOrderActionButtonViewModelFactory>(("Create", Stub.Of<IActionButtonViewModel>())),
            Stub.Of<IMarketDepthItemsCollectionViewModelFactory>(),
            Stub.Of<ISymbolRepository>(("IsReady", true), ("GetSymbolModelById", Promise.WithResult(new GetSymbolModelPromiseResult(symbol)))),
            new ValidationAdapterFactory(Stub.Of<ICurrentCultureService>(("CurrentCultureChangedEvent", new Event<ICurrentCultureChangedListener>()))),
            subscriptions);

        await ((IInitializableViewModel)page).InitializeAsync(new MarketDepthViewModelParameter { SymbolId = symbol.Id, SymbolName = symbol.Name });
        Assert.Same(symbol, subscriptions.Symbol);
        Assert.False(subscriptions.Released);

        page.Dispose();
        Assert.True(subscriptions.Released);
    }

    private sealed class DepthSubscriptions : IDepthQuoteSubscriptionManagerFactory, IDepthQuoteSubscriber
    {
        public ISymbol Symbol { get; private set; }

        public bool Released { get; private set; }

        public IDepthQuoteSubscriber Create(IValueSourcePerDependency<ISymbol> symbolModelValueSource, IValueSourcePerDependency<bool> subscriptionState)
        {
            Symbol = subscriptionState.Value ? symbolModelValueSource.Value : null;
            return this;
        }

        public void Dispose() => Released = true;
    }
}
