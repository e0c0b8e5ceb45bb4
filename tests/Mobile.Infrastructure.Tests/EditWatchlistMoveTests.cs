/*
 * Connects a real DynamicWatchlistModel, WatchlistManagerService,
 * CurrentWatchlistSymbolRepository, EditWatchlistViewModel and WatchlistSymbolListViewModel
 * through stubs. The UI dispatcher runs each action in line. The cloud stub records each list the
 * manager sends and writes it straight back onto the model. The model's change event then reaches
 * the current-watchlist stub and the repository, all within the same call. After each move the
 * test checks the sent order against the repository's sort order, the page's rows and the list's
 * rows.
 */
using Core.Tools;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.CId.Watchlist;
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Promises;
using Mobile.Domain.Promises;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Promises;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Watchlist;
using Mobile.Infrastructure.Server.Connection.CId.Watchlist;
using Mobile.ViewModels.Apps.TradeApp;
using Mobile.ViewModels.Apps.TradeApp.Orders.DailyChange;
using Mobile.ViewModels.Apps.TradeApp.Watchlist;
using Mobile.ViewModels.Apps.TradeApp.Watchlist.Commands;
using Mobile.ViewModels.Apps.TradeApp.Watchlist.Quotes;
using Mobile.ViewModels.Instrumentation.Collections;
using Mobile.ViewModels.Symbols;
using Mobile.ViewModels.Tests;

namespace Mobile.Infrastructure.Tests;

/// <summary>
/// A row dragged on the edit-watchlist page: the manager sends the list in its new order to the cloud, and once the
/// cloud's update reaches the watchlist, the repository's rows, the page's rows and the watchlist's rows take that order.
/// </summary>
public class EditWatchlistMoveTests
{
    [Fact]
    public void Moving_a_row_down_and_up_sends_the_new_order_and_the_rows_follow_it()
    {
        ThreadAssert.RegisterMainThread(Environment.CurrentManagedThreadId);
        // ExecuteAsync runs the action at once and returns a completed task, so the rows are
        // updated before the asserts run.
        var inline = Stub.Of<IUIThreadDispatcher>(("ExecuteAsync", (Func<object[], object>)(args => { ((Action)args[0])(); return Task.CompletedTask; })));
        InfrastructureServices.UIThreadDispatcher = inline;
        var watchlist = new DynamicWatchlistModel("k", 1, 1, "Majors", "broker", ["EURUSD", "GBPUSD", "USDJPY", "AUDUSD"]);
        Action symbolsChanged = null;
        // The stub adds SymbolsChanged subscribers to symbolsChanged and raises them when
        // OnSymbolsChanged is called.
        var current = Stub.Of<ICurrentWatchlistRepository>(("Current", watchlist),
            ("add_SymbolsChanged", (Func<object[], object>)(args => symbolsChanged += (Action)args[0])),
            ("OnSymbolsChanged", (Func<object[], object>)(_ => { symbolsChanged(); return null; })));
        // The model's symbols-changed event reaches the current-watchlist stub, and from there its
        // SymbolsChanged subscribers.
        watchlist.SymbolsChangedEvent.AddListener(current);
        // The account server stores the list and sends its update event; the cloud repository puts its symbols on the model.
        var sent = new List<string>();
        var cloud = Stub.Of<ICloudWatchlistService>(("UpdateWatchList", (Func<object[], object>)(args =>
        {
            // The manager's list, reduced to symbol names in the order it sent them.
            var symbols = ((CIdCloudWatchlist)args[0]).Symbols.Select(item => item.SymbolName).ToArray();
            sent.Add(string.Join(",", symbols));
            // Writing the names onto the model is how the update reaches the watchlist, and it
            // happens before UpdateWatchList returns.
            watchlist.Symbols = symbols;
            // Returns a completed promise whose result holds a null version.
            return Promise.WithResult(new ServerResult<CIdCloudObjectVersion>((CIdCloudObjectVersion)null));
        })));
        var manager = new WatchlistManagerService(cloud, Stub.Of<ICloudWatchlistRepository>(("IsReady", true)),
            Stub.Of<ICloudWatchlistOrderProvider>(("WatchlistOrder", new CIdCloudWatchlistOrder("order", "broker"))));
        // Single lookups fail with SymbolNotFound. Batch lookups return an enabled symbol for
        // every name asked for.
        var symbolRepository = Stub.Of<ISymbolRepository>(("IsReady", true),
            ("GetSymbolModelByName", Promise.WithResult(new GetSymbolModelPromiseResult(GetSymbolError.SymbolNotFound))),
            ("GetSeveralSymbolModelsByNames", (Func<object[], object>)(args => Promise.WithResult(new GetSeveralSymbolModelsPromiseResult(
                ((IEnumerable<string>)args[0]).Select(name => Stub.Of<ISymbol>(("Name", name), ("IsEnabled", true))).ToArray())))));
        // Each cached item takes its name and sort order from the memento, and every other value
        // is fixed.
        var itemFactory = Stub.Of<IWatchlistSymbolItemFactory>(("CreateCachedSymbol", (Func<object[], object>)(args =>
        {
            var memento = (WatchlistSymbolMemento)args[0];
            return new CachedWatchlistSymbolItem(memento.SymbolName, 0, SymbolState.TradingEnabledAndMarketOpen, 0, 0, memento.SortOrder, new SymbolQuotes(5, 4));
        })));
        // The cache holds no items, and GetMemento builds a memento that carries only the symbol's
        // name.
        var repository = new CurrentWatchlistSymbolRepository(Stub.Of<IBuildConfiguration>(),
            Stub.Of<IWatchlistSymbolsCacheRepository>(("Items", Array.Empty<WatchlistSymbolMemento>()),
                ("GetMemento", (Func<object[], object>)(args => new WatchlistSymbolMemento { SymbolName = ((ISymbol)args[0]).Name }))),
            current, symbolRepository,
            Stub.Of<IWatchlistSymbolWrapperFactory>(("Create", (Func<object[], object>)(args =>
                new WatchlistSymbolWrapper((WatchlistSymbolMemento)args[0], itemFactory, symbolRepository, new PrivateCancellationTokenFactory())))),
            new RepositoryItemsCollectionFactory(), Stub.Of<IWatchlistSymbolsCacheService>(), new PrivateCancellationTokenFactory(),
            Stub.Of<IWatchlistSymbolsTradingIntervalsCacheService>());
        // Each row gets the current-watchlist stub and the manager.
        var page = new EditWatchlistViewModel(wrapper => new EditWatchlistSymbolViewModel(wrapper,
                Stub.Of<IDailyChangeValueSourceViewModelFactory>(("Create", Stub.Of<IDailyChangeValueSourceViewModel>())),
                Stub.Of<ISymbolStateDescriptionService>(), current, manager, Stub.Of<IIncludableSymbolViewModelFactory>(),
                Stub.Of<IWatchlistSymbolSpotQuotesSubscriberFactory>(), Stub.Of<ISpecialConnectionLossProvider>()),
            repository, new ViewModelCollectionFactory(Stub.Of<IMainThreadDispatcher>()), Stub.Of<IAddSymbolsCommand>());
        // The list's rows expose only the symbol name, which is all ListRows reads.
        var list = new WatchlistSymbolListViewModel(repository, Stub.Of<IWatchlistSymbolViewModelFactory>(("Create", (Func<object[], object>)(args =>
            Stub.Of<IWatchlistSymbolViewModelBase>(("SymbolName", ((IWatchlistSymbolWrapper)args[0]).WatchlistSymbolItem.Name))))), inline);
        string Rows() => string.Join(",", page.Items.Select(row => row.SymbolName));
        string ListRows() => string.Join(",", list.Items.Select(row => row.SymbolName));
        // The repository's order is read by SortOrder, not by its collection order.
        string RepositoryOrder() => string.Join(",", repository.Items.OrderBy(s => s.WatchlistSymbolItem.SortOrder).Select(s => s.WatchlistSymbolItem.Name));
        Assert.Equal("EURUSD,GBPUSD,USDJPY,AUDUSD", Rows());

        // Moving index 0 to index 2 takes EURUSD off the front and puts it after USDJPY, giving
        // GBPUSD,USDJPY,EURUSD,AUDUSD.
        page.Move(0, 2);
        Assert.Equal("GBPUSD,USDJPY,EURUSD,AUDUSD", sent.Last());
        Assert.Equal(sent.Last(), RepositoryOrder());
        Assert.Equal(sent.Last(), Rows());
        Assert.Equal(sent.Last(), ListRows());

        // Moving index 3 to index 0 puts AUDUSD first, and the other three each shift down one
        // place.
        page.Move(3, 0);
        Assert.Equal("AUDUSD,GBPUSD,USDJPY,EURUSD", sent.Last());
        Assert.Equal(sent.Last(), RepositoryOrder());
        Assert.Equal(sent.Last(), Rows());
        Assert.Equal(sent.Last(), ListRows());
    }
}
