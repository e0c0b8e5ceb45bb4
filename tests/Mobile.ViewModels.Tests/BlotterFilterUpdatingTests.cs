/*
 * Tests the saving of news filter changes and the pages and services around it. A shared fake save
 * service records each request with a TaskCompletionSource, so every save stays pending until a
 * test answers it. A real queue dispatcher stands in for the main thread, and DrainMainThread
 * waits until the continuations of an answered save have run on it. The first two tests get the
 * updating factory from a container built in the constructor. The other tests build their own
 * containers or services around the same fake and dispatcher, and Dispose stops the dispatcher
 * thread.
 */
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Threading;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Application.Events;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Async;
using Mobile.Domain.Blotter;
using Mobile.Domain.Blotter.Events;
using Mobile.Domain.Blotter.Filter;
using Mobile.Domain.Blotter.Filter.Update;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Localization;
using Mobile.Domain.Repositories;
using Mobile.Domain.Repositories.Account;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Aliases;
using Mobile.Domain.Watchlist;
using Mobile.ViewModels.Apps.Blotter.Filter;
using Mobile.ViewModels.Apps.Blotter.Filter.Options;
using Mobile.ViewModels.Apps.Blotter.Filter.SymbolAliases;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Controls.CheckBoxTree;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Tests;

/// <summary>
/// The news filter's saving of its changes, made by the program's container over a dispatcher
/// thread of its own; the server's save answers when the test says so.
/// </summary>
public sealed class BlotterFilterUpdatingTests : IDisposable
{
    /// <summary>
    /// Shared by every test in the instance, so saves from the constructor's container and from the
    /// page tests' containers all land in the same Sent list.
    /// </summary>
    private readonly Saves _saves = new();
    /// <summary>
    /// Runs queued work on a thread of its own, so continuations of answered saves run there and
    /// not on the test's thread.
    /// </summary>
    private readonly QueueThreadDispatcher _mainThread = new("main", ThreadKind.Nontrivial);
    /// <summary>
    /// Starts with empty collections; the tests change it through its Set methods, and those
    /// changes appear in the requests sent.
    /// </summary>
    private readonly MutableFilter _filter = new([], [], [], [], [], new Dictionary<string, bool>());
    private readonly IBlotterFilterUpdatingServiceFactory _factory;

    public BlotterFilterUpdatingTests()
    {
        // The container is built from the factory's assembly, and the two fakes are registered
        // before resolving so the factory is built with them.
        var container = new ExportContainer([typeof(BlotterFilterUpdatingServiceFactory).Assembly]);
        container.RegisterInstance<IBlotterFilterPartialUpdateService>(_saves);
        container.RegisterInstance<IMainThreadDispatcher>(_mainThread);
        _factory = container.Resolve<IBlotterFilterUpdatingServiceFactory>();
    }

    [Fact]
    public async Task Changes_made_within_the_delay_are_sent_together_once_it_runs_out()
    {
        // With a one-second delay, changes are held until the delay runs out.
        using var updating = _factory.Create(TimeSpan.FromSeconds(1), _filter);

        _filter.SetBrokerMessageValue("Broker", false);
        _filter.SetTypeOptionValue([BlotterItemType.EconomicCalendar], false);
        // Straight after the two changes nothing has been sent yet, and the changes do not yet
        // count as applied.
        Assert.Empty(_saves.Sent);
        Assert.False(updating.AllChangesApplied.Value);

        // NextAsync waits up to five seconds, so the save sent after the one-second delay is
        // caught; that single request carries both changes.
        var (request, done) = await _saves.NextAsync();
        // Answering true completes the save, but its continuation runs on the main thread, so the
        // test drains that thread before asserting.
        done.SetResult(true);
        await DrainMainThread();

        Assert.Single(_saves.Sent);
        Assert.False(request.BrokerMessages["Broker"]);
        Assert.Equal([BlotterItemType.EconomicCalendar], request.ExcludedTypes);
        Assert.True(updating.AllChangesApplied.Value);
    }

    [Fact]
    public async Task UpdateImmediately_sends_at_once_and_all_changes_count_as_applied_after_the_last_save()
    {
        // An infinite delay means only UpdateImmediately sends anything.
        using var updating = _factory.Create(Timeout.InfiniteTimeSpan, _filter);
        // With no change made, an immediate update sends no save.
        updating.UpdateImmediately();
        await DrainMainThread();
        Assert.Empty(_saves.Sent);

        _filter.SetBrokerMessageValue("Broker", false);
        updating.UpdateImmediately();
        var first = await _saves.NextAsync();
        // This change is made while the first save is still unanswered, so after the first answer
        // not all changes count as applied.
        _filter.SetBrokerMessageValue("Broker", true);
        first.Done.SetResult(true);
        await DrainMainThread();
        Assert.False(updating.AllChangesApplied.Value);

        // The second save carries the latest value, true, and until it is answered the flag stays
        // false.
        updating.UpdateImmediately();
        var second = await _saves.NextAsync();
        Assert.True(second.Request.BrokerMessages["Broker"]);
        Assert.False(updating.AllChangesApplied.Value);
        second.Done.SetResult(true);
        await DrainMainThread();

        Assert.True(updating.AllChangesApplied.Value);
        Assert.Equal(2, _saves.Sent.Count);
    }

    /// <summary>
    /// The feed's filter page, closed (and so disposed) and opened again, is a page of its own.
    /// </summary>
    [Fact]
    public void The_filter_page_opened_again_is_a_new_page()
    {
        // ??= keeps a dispatcher already set by another test and only falls back to a stub.
        Core.Tools.InfrastructureServices.MainThreadDispatcher ??= Stub.Of<IMainThreadDispatcher>();
        var container = new ExportContainer([typeof(BlotterFilterViewModel).Assembly]);
        container.RegisterInstance<IMainThreadDispatcher>(_mainThread);
        container.RegisterInstance<IUIThreadDispatcher>(_mainThread);
        container.RegisterInstance(Stub.Of<IBlotterFilterRepository>());
        container.RegisterInstance<IBlotterFilterPartialUpdateService>(_saves);
        container.RegisterInstance(Stub.Of<IBlotterItemRepository>());
        container.RegisterInstance(Stub.Of<INavigationService>());
        // Each tuple gives a stub member its value; here the culture service's event property gets
        // a real event object.
        container.RegisterInstance(Stub.Of<ICurrentCultureService>(("CurrentCultureChangedEvent", new Event<ICurrentCultureChangedListener>())));

        // The page is disposed before the container is asked for it again.
        var closed = container.Resolve<BlotterFilterViewModel>();
        closed.Dispose();

        Assert.NotSame(closed, container.Resolve<BlotterFilterViewModel>());
    }

    /// <summary>
    /// A signal card's symbols page: a symbol unticked, the back press (as the Android back handler calls it) saves the
    /// filter's Trading Central aliases without it, reloads the feed and closes the page. Commands run on the calling
    /// thread (the test's main thread); the dispatcher is put back to none afterwards.
    /// </summary>
    [Fact]
    public async Task The_signal_symbols_page_saves_the_symbols_left_ticked_on_back()
    {
        // The global dispatcher stub reports the current thread as the main thread; it is set back
        // to null at the end of the test.
        Core.Tools.InfrastructureServices.MainThreadDispatcher = Stub.Of<IMainThreadDispatcher>(("IsMainThread", true));
        var refreshed = 0;
        object closed = null;
        var symbols = new[] { "EURUSD", "GBPUSD", "US500" }.Select(name => Stub.Of<ILightSymbol>(("Name", name))).ToList();
        var container = new ExportContainer([typeof(TradingCentralSymbolAliasesViewModel).Assembly, typeof(PrivateCancellationTokenFactory).Assembly]);
        container.RegisterInstance<IMainThreadDispatcher>(_mainThread);
        container.RegisterInstance<IUIThreadDispatcher>(_mainThread);
        // The stored filter lists all three names; after GBPUSD is unticked, the saved request
        // lists only the other two.
        container.RegisterInstance(Stub.Of<IBlotterFilterRepository>(("IsReady", true),
            ("Filter", new BlotterFilter([], [], [], [], [], ["EURUSD", "GBPUSD", "US500"], [], [], new Dictionary<string, bool>()))));
        container.RegisterInstance(Stub.Of<ILazySymbolAliasesRepository>(("IsReady", true),
            ("Items", symbols.Select(symbol => new SymbolAlias(symbol.Name, null, symbol.Name)).ToArray())));
        container.RegisterInstance(Stub.Of<ILazyLightSymbolRepository>(("IsReady", true),
            ("EnabledSymbols", Stub.Of<IRepositoryItems<ILightSymbol>>(("GetEnumerator", (Func<object[], object>)(_ => symbols.GetEnumerator()))))));
        container.RegisterInstance<IBlotterFilterPartialUpdateService>(_saves);
        // Refresh counts reloads of the feed, and TryDisposeAndClose records the page it is given.
        container.RegisterInstance(Stub.Of<IBlotterItemRepository>(("Refresh", (Func<object[], object>)(_ => refreshed++))));
        container.RegisterInstance(Stub.Of<INavigationService>(("TryDisposeAndClose", (Func<object[], object>)(args => closed = args[0]))));
        container.RegisterInstance(Stub.Of<ICurrentCultureService>(("CurrentCultureChangedEvent", new Event<ICurrentCultureChangedListener>())));
        var page = container.Resolve<TradingCentralSymbolAliasesViewModel>();
        // Initialization, like the commands below, runs on the dispatcher thread.
        await _mainThread.ExecuteAsync(() => ((IInitializableViewModel)page).InitializeAsync(null), "test");

        await _mainThread.ExecuteAsync(() => page.AllItemsGroupViewModel!.Items.Cast<ISimpleCheckBoxTreeItemViewModel>()
            .Single(item => item.Title == "GBPUSD").ToggleIsCheckedCommand.Execute(), "test");
        // The back press starts the save that NextAsync then picks up.
        await _mainThread.ExecuteAsync(((IDroidSpecificCustomBackPressedHandlerViewModel)page).HandleBackPressed, "test");
        var (request, done) = await _saves.NextAsync();
        done.SetResult(true);
        await DrainMainThread();
        // This resets the global dispatcher so later tests do not inherit the stub.
        Core.Tools.InfrastructureServices.MainThreadDispatcher = null;

        Assert.Equal(["EURUSD", "US500"], request.TradingCentralAliases);
        // One tuple checks both outcomes: one reload, and the closed page is this page.
        Assert.Equal((1, page), (refreshed, closed));
    }

    /// <summary>
    /// The feed's filter follows the watchlists' symbols: after a failed sync of them, a watchlist change syncs them again
    /// and reloads the feed.
    /// </summary>
    [Fact]
    public void A_watchlist_change_after_a_failed_symbol_sync_syncs_again_and_reloads_the_feed()
    {
        // This captures the handler the daemon adds to the watchlist repository's Changed event.
        Action watchlistChanged = null;
        var syncs = 0;
        var refreshed = 0;
        using var daemon = new BlotterFilterAutoUpdateDaemon(Stub.Of<IBlotterFilterRepository>(("IsReady", true)),
            Stub.Of<ILoginableLinkedAccountRepository>(("IsReady", true), ("Accounts", Stub.Of<IRepositoryItems<ICIdTraderAccount>>())),
            Stub.Of<IUpdateSymbolsInBlotterFilterService>(("UpdateSymbolsAsync", (Func<object[], object>)(_ => Task.FromResult(++syncs > 1)))),
            Stub.Of<IUpdateAccountsInBlotterFilterService>(("UpdateAccountsAsync", Task.FromResult(true))),
            _saves,
            new SingularAsyncOperationFactory((name, callback) => new SingularAsyncOperation(name, callback, new PrivateCancellationTokenFactory())),
            Stub.Of<IAllWatchlistSymbolRepository>(("add_Changed", (Func<object[], object>)(args => watchlistChanged = (Action)args[0]))),
            Stub.Of<IBlotterItemRepository>(("Refresh", (Func<object[], object>)(_ => refreshed++))));

        // Calling the captured handler acts as a watchlist change; a result of two syncs and one
        // reload means the earlier failed sync did not reload the feed.
        watchlistChanged();

        Assert.Equal((2, 1), (syncs, refreshed));
    }

    /// <summary>
    /// A save asked for while the filter has not loaded yet fails; the next one, once it has, is sent.
    /// </summary>
    [Fact]
    public async Task A_save_before_the_filter_has_loaded_fails_and_the_next_one_is_sent()
    {
        IBlotterFilter loaded = null;
        // The Filter property returns the current value of loaded at each call, so it is null for
        // the first save.
        var service = new BlotterFilterPartialUpdateService(Stub.Of<IBlotterFilterRepository>(("Filter", (Func<object[], object>)(_ => loaded)),
            ("UpdateFilterAsync", (Func<object[], object>)(_ => Task.FromResult(true)))), new PartialUpdateRequestToBlotterFilterTranslator());
        var request = new PartialUpdateFilterRequest([BlotterItemType.EconomicCalendar]);

        // The first request runs while no filter is loaded and ends faulted; the second runs after
        // loaded is set and completes true.
        var first = service.UpdateFilterAsync(request, new PrivateCancellationToken().PublicToken);
        loaded = new BlotterFilter([], [], [], [], [], [], [], [], new Dictionary<string, bool>());
        var second = service.UpdateFilterAsync(request, new PrivateCancellationToken().PublicToken);

        Assert.True(await second.WaitAsync(TimeSpan.FromSeconds(5)));
        Assert.True(first.IsFaulted);
    }

    /// <summary>Runs after what the main thread has queued so far (an answered save's continuation).</summary>
    private Task DrainMainThread() => _mainThread.ExecuteAsync(() => { }, "test").WaitAsync(TimeSpan.FromSeconds(5));

    /// <summary>
    /// xUnit makes a new instance for each test, so each test's dispatcher thread is stopped here.
    /// </summary>
    public void Dispose() => _mainThread.Dispose();

    /// <summary>
    /// Fake save service: records each request and leaves its answer to the test.
    /// </summary>
    private sealed class Saves : IBlotterFilterPartialUpdateService
    {
        /// <summary>
        /// Counts sent saves that NextAsync has not yet picked up.
        /// </summary>
        private readonly SemaphoreSlim _sent = new(0);

        public List<(IPartialUpdateFilterRequest Request, TaskCompletionSource<bool> Done)> Sent { get; } = new();

        public Task<bool> UpdateFilterAsync(IPartialUpdateFilterRequest request, IPublicCancellationToken cancellationToken)
        {
            // Each request gets its own completion source, and the returned task stays pending
            // until the test sets a result.
            var done = new TaskCompletionSource<bool>();
            // Saves can arrive from the dispatcher thread while the test reads the list, so both
            // sides lock it.
            lock (Sent)
            {
                Sent.Add((request, done));
            }
            // The release comes after the add, so a waiting NextAsync always finds the entry.
            _sent.Release();
            return done.Task;
        }

        public async Task<(IPartialUpdateFilterRequest Request, TaskCompletionSource<bool> Done)> NextAsync()
        {
            // Fails the test if no save arrives within five seconds.
            Assert.True(await _sent.WaitAsync(TimeSpan.FromSeconds(5)), "no save was sent");
            lock (Sent)
            {
                // Returns the latest save in the list, which is not necessarily the one whose
                // release was just consumed.
                return Sent[^1];
            }
        }

        /// <summary>
        /// The fake is always ready, and its readiness events ignore subscribers.
        /// </summary>
        public bool IsReady => true;
        public event Action IsReadyChanged { add { } remove { } }
        public event Action Ready { add { } remove { } }
        public event Action NotReady { add { } remove { } }
        public IEvent<IIsReadyChangedListener> IsReadyChangedEvent => null;
    }
}
