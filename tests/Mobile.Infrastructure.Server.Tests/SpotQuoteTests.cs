/*
 * Wires the asset, category, symbol, subscription and quote-updating classes to SymbolServer,
 * which records every request and answers it within the call, then steers them by pushing server
 * messages. A subscription first looks the symbol up through SendRequestAsPromise, which Symbols
 * answers, and then sends the spot subscription. Pushed spot events reach the looked-up symbol's
 * Bid and Ask and raise AfterQuotesChanged. Because every answer is synchronous, each assertion
 * can follow its trigger directly. Defaults fills the interfaces the path needs but does not
 * exercise.
 */
using System.Reflection;
using System.Threading;
using Core.BrokerConfiguration;
using Core.Protobuf.Server.Common;
using Core.Tools.Application.Configuration;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.CId.Account;
using Mobile.Domain.Connection;
using Mobile.Domain.Connection.Promises;
using Mobile.Domain.Connection.Tasks;
using Mobile.Domain.Parameters;
using Mobile.Domain.Performance.Trackers;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Aliases;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Symbols.Trend;
using Mobile.Infrastructure.Server.Connection.Server;
using Mobile.Infrastructure.Server.Connections;
using Mobile.Infrastructure.Server.Repositories.Assets;
using Mobile.Infrastructure.Server.Repositories.Symbols;
using Mobile.Infrastructure.Server.Symbol;
using Mobile.Infrastructure.Server.Symbol.Promises;
using Mobile.Infrastructure.Server.Symbol.Quotes;
using Mobile.Infrastructure.Server.Symbols;

namespace Mobile.Infrastructure.Server.Tests;

public class SpotQuoteTests
{
    [Fact]
    public void A_spot_event_updates_the_quote_of_a_subscribed_symbol()
    {
        ThreadAssert.RegisterMainThread(Environment.CurrentManagedThreadId);
        // The server is made ready first, so the repositories created below start against a server
        // that reports Authenticated.
        var server = new SymbolServer();
        server.SetReady(true);

        // The categories are ready once the asset classes and the category list are in.
        var categories = new SymbolCategoryRepository(server, new AssetClassRepository(server, new Translators.AssetClassTranslator()));
        server.Push(new ProtoAssetClassListRes());
        server.Push(new ProtoSymbolCategoryListRes());
        // Clearing here makes SentRequests start with the asset list request, so the symbol lookup
        // and the spot subscription land at indexes 1 and 2.
        server.SentRequests.Clear();
        var assets = new AssetRepository(server, new AssetTranslator());
        var translator = new SymbolTranslator(new StakeConstraintsTranslator());
        // Every bool of this configuration reads false, every interface member returns another
        // neutral object, and every other reference returns null.
        var buildConfiguration = Defaults.Of<IBuildConfiguration>();
        // Each proto symbol is translated by a new TranslateSymbolPromise over the same assets,
        // categories and server. The alias repository throws if it is touched, so any alias lookup
        // on this path fails the test.
        var symbols = new SymbolRepository(
            server,
            (protoSymbol, token) => new TranslateSymbolPromise(protoSymbol, token, assets, categories, translator, server, buildConfiguration),
            new Lazy<ILazySymbolAliasesRepository>(() => throw new InvalidOperationException("No alias lookups here")));
        // One repository is handed to the client both as changer and as provider, so what the
        // client marks as subscribed is what IsSubscribed reads below.
        var subscribed = new IsSymbolSubscribedRepository(server);
        // The dispatchers come from Defaults, whose proxy runs every Action argument at once, so
        // work the client dispatches happens on the test thread before the call returns.
        var client = new SpotQuoteClient(
            new Lazy<IServerCommunicator>(() => server),
            new ProtoSpotEventToSpotQuoteTranslator(),
            new Lazy<IBrokerConfigurationRepository>(() => new Brokers()),
            new Lazy<IIsSymbolSubscribedChanger>(() => subscribed),
            new AuthRequestSubscribedToSymbolsCache(),
            Defaults.Of<IUIThreadDispatcher>(),
            Defaults.Of<IMainThreadDispatcher>(),
            Defaults.Of<IShowDevelopmentFeatures>(),
            new Lazy<IIsSymbolSubscribedProvider>(() => subscribed),
            new Lazy<ISymbolRepository>(() => symbols),
            new Lazy<IServerAuthTimeMeasurementTracker>(() => new ServerAuthTimeMeasurementTracker()));
        var subscriptions = new QuoteSubscriptionService(client);
        var updating = new QuotesUpdatingService(client, new Lazy<ISymbolRepository>(() => symbols), new CachedQuotesStorage(),
            new SymbolQuotesUpdater(new TrendDirectionCalculator()));
        var confirmed = new List<long>();
        subscriptions.Subscribed += confirmed.AddRange;
        var changes = new List<AfterQuotesChangedEventArgs>();
        updating.AfterQuotesChanged += changes.Add;

        // The asset list answer makes the assets ready; symbols are asked only when looked up.
        Assert.IsType<ProtoAssetListReq>(Assert.Single(server.SentRequests));
        // Answers the asset request: EUR is asset 1 and USD is asset 2, the ids the EURUSD symbol
        // refers to.
        server.Push(AssetList());
        Assert.True(assets.IsReady);
        Assert.True(symbols.IsReady);

        updating.EnsureInitialized();
        subscriptions.SubscribeTo([1]);

        // The lookup is answered with EURUSD from Symbols, and only after it is the spot
        // subscription sent.
        var symbolRequest = Assert.IsType<ProtoSymbolByIdReq>(server.SentRequests[1]);
        Assert.Equal([1L], symbolRequest.SymbolId);
        var spotRequest = Assert.IsType<ProtoSubscribeSpotQuotesReq>(server.SentRequests[2]);
        Assert.Equal([1L], spotRequest.SymbolId);
        // No answer is pushed for the spot request, yet the confirmation is already recorded,
        // because SymbolServer's requests complete as soon as a handler is attached.
        Assert.Equal([1L], confirmed);
        Assert.True(subscribed.IsSubscribed(1));

        // A second holder of the symbol (a chart beside the watchlist) sends nothing and is confirmed at once.
        subscriptions.SubscribeTo([1]);
        // Still three requests: the asset list, the symbol lookup and the first spot subscription.
        // The second holder adds none.
        Assert.Equal(3, server.SentRequests.Count);
        Assert.Equal([1L, 1L], confirmed);

        ISymbol symbol = null;
        // The lookup promise is already resolved, so OnSuccess runs inside this call and symbol is
        // set before the next line.
        symbols.GetSymbolModelById(1, PublicCancellationToken.None).OnSuccess(r => symbol = r.SymbolModel);
        Assert.NotNull(symbol);
        Assert.Equal("EURUSD", symbol.Name);
        // Asset names come from the asset list through BaseAssetId 1 and QuoteAssetId 2.
        Assert.Equal("EUR", symbol.BaseAsset.Name);
        Assert.Equal("USD", symbol.QuoteAsset.Name);
        Assert.Null(symbol.Bid);

        // Server prices are in 1/100000.
        server.Push(new ProtoSpotEvent { SymbolId = 1, Bid = 108_512, Ask = 108_527, Timestamp = 1_000 });

        Assert.True(client.WasFirstQuoteReceived);
        // The bid is 108_512 / 100_000 = 1.08512 and the ask is 108_527 / 100_000 = 1.08527.
        Assert.Equal(1.08512m, symbol.Bid!.Value.Value);
        Assert.Equal(1.08527m, symbol.Ask!.Value.Value);
        var change = Assert.Single(changes);
        Assert.Equal(1L, change.SymbolId);
        // The first event moves both sides from empty, so both flags are set in the single change.
        Assert.True(change.Flags.WasBidChanged && change.Flags.WasAskChanged);

        // Only the bid moved.
        server.Push(new ProtoSpotEvent { SymbolId = 1, Bid = 108_520 });
        // 108_520 / 100_000 = 1.08520, which equals 1.0852m because decimal equality ignores
        // trailing zeros.
        Assert.Equal(1.0852m, symbol.Bid!.Value.Value);
        // The event carried no ask, and the ask keeps its earlier 1.08527 instead of being reset.
        Assert.Equal(1.08527m, symbol.Ask!.Value.Value);
        // The second change is at index 1. Its ask flag is clear because the ask did not move.
        Assert.False(changes[1].Flags.WasAskChanged);

        // A lost connection forgets the symbols and the subscriptions.
        server.SetReady(false);
        Assert.False(symbols.IsReady);
        Assert.False(subscribed.IsSubscribed(1));
    }

    private static ProtoAssetListRes AssetList()
    {
        var list = new ProtoAssetListRes();
        list.Asset.Add(new ProtoAsset { AssetId = 1, Name = "EUR", DisplayName = "EUR", Digits = 2 });
        list.Asset.Add(new ProtoAsset { AssetId = 2, Name = "USD", DisplayName = "USD", Digits = 2 });
        return list;
    }

    /// <summary>
    /// Answers only for id 1. A request for any other id gets an empty but successful response,
    /// because SendRequestAsPromise reports success whenever a response object exists.
    /// </summary>
    private static ProtoSymbolByIdRes Symbols(ProtoSymbolByIdReq request)
    {
        var response = new ProtoSymbolByIdRes();
        if (request.SymbolId.Contains(1))
        {
            response.Symbol.Add(new ProtoSymbol
            {
                SymbolId = 1, Name = "EURUSD", BaseAssetId = 1, QuoteAssetId = 2, SymbolCategoryId = 1, Digits = 5,
                MinStake = 100_000, MaxStake = 1_000_000_000, StepStake = 100_000,
            });
        }

        return response;
    }

    /// <summary>
    /// A trading connection that answers at once: symbol lookups with the one symbol it knows,
    /// spot subscriptions with success; pushed messages go to the registered callbacks.
    /// </summary>
    private sealed class SymbolServer : ReadyStatusProviderBase, IServerCommunicator, IServerConnectionStatusProvider
    {
        /// <summary>
        /// Push and the callback registration methods all go through this one publisher, so a
        /// pushed message reaches whatever the classes under test registered.
        /// </summary>
        private readonly ResponsePublisher _publisher = new();

        public List<object> SentRequests { get; } = new();

        public void SetReady(bool isReady) => IsReady = isReady;

        public void Push(object responseOrEvent) => _publisher.PublishResponse(responseOrEvent, string.Empty);

        public void SendRequestWithoutSubscription(object request) => SentRequests.Add(request);

        public IServerRequest SendRequest(object request)
        {
            SentRequests.Add(request);
            // Returns a request that reports success to each handler as it is attached.
            return new AnsweredRequest(request);
        }

        public IServerRequest SendExternalRequest(object request, string clientMessageId) => SendRequest(request);

        public IDisposable RegisterCallback<TEvent>(Action<TEvent, string> handler)
        {
            _publisher.RegisterCallback(handler);
            // Disposing the returned object removes the same handler, just as UnregisterCallback
            // does.
            return new Core.Tools.Disposables.RelayDisposable(() => _publisher.UnregisterCallback(handler));
        }

        public void UnregisterCallback<TEvent>(Action<TEvent, string> handler) => _publisher.UnregisterCallback(handler);

        public IPromise<PromiseResultWithResponse> SendRequestAsPromise(object request, CancellationToken? cancellationToken = default)
        {
            SentRequests.Add(request);
            // Only symbol lookups get a response. Any other request resolves at once with success
            // false and no response.
            var response = request is ProtoSymbolByIdReq byId ? Symbols(byId) : null;
            return Promise.WithResult(new PromiseResultWithResponse(response != null, response, null));
        }

        /// <summary>
        /// Both task-based sends throw, so any path that uses them fails the test instead of
        /// waiting.
        /// </summary>
        public Task<RequestResult<TResponse>> SendRequestAsTask<TResponse>(object request, IPublicCancellationToken cancellationToken)
            where TResponse : class => throw new NotSupportedException("Not used by these tests");

        public Task<RequestResult<TResponse>> SendRequestAsTask<TResponse>(object request, CancellationToken cancellationToken)
            where TResponse : class => throw new NotSupportedException("Not used by these tests");

        public ICIdTraderAccount CurrentTraderAccount => null;

        public ICIdTraderAccount CurrentOrLastTraderAccount => null;

        /// <summary>
        /// Handlers added to these events are dropped, so they never fire.
        /// </summary>
        public event Action CurrentTraderAccountChanged { add { } remove { } }

        public ServerConnectionState State => IsReady ? ServerConnectionState.Authenticated : ServerConnectionState.Disconnected;

        public event Action<AuthenticatedArgs> Authenticated { add { } remove { } }

        public event Action<DisconnectReason> Disconnected { add { } remove { } }

        public event Action AuthenticationTimeoutNeedReconnection { add { } remove { } }
    }

    /// <summary>
    /// The current broker, without stale-quote filtering.
    /// </summary>
    private sealed class Brokers : IBrokerConfigurationRepository
    {
        public IBrokerConfiguration CurrentBrokerConfiguration { get; } = new Broker { Name = "Demo Broker" };

        public Dictionary<string, IBrokerConfiguration> Set { get; } = new();

        public bool IsDynamicConfigurationReceived => true;

        public event Action CurrentBrokerConfigurationChanged { add { } remove { } }

        public event Action SetChanged { add { } remove { } }
    }

    private sealed class Broker : IBrokerConfiguration
    {
        public string PlantId { get; init; }
        public string Name { get; init; }
        public string ImmutableSimplifiedName { get; init; }
        public bool IsSqaEnabled { get; init; }
        public bool ShowAutochartists { get; init; }
        public bool IsSwapFreeEnabled { get; init; }
        public bool IsFixApiAvailable { get; init; }
        public bool IsNotEnoughBalanceRedirectEnabled { get; init; }
        public bool IsCopyEnabled { get; init; }
        public bool HideCopyHelpMessageButton { get; init; }
        public bool IsBottomMenuEnabled { get; init; }
        public bool ShowRefer { get; init; }
        public bool ShowMarketSentiments { get; init; }
        public bool ShowTradingCentral { get; init; }
        public bool IsDepositAppEnabled { get; init; }
        public bool IsFundsManagementEnabled { get; init; }
        public bool IsBlotterEnabled { get; init; }
        public string CrossBrokerGroupName { get; init; }
        public string ProxyListUrl { get; init; }
        public bool IsExcludedFromBigCrossBroker { get; init; }
        public bool IsAccountCreationEnabled { get; init; }
        public bool IsFeaturedBroker { get; init; }
        public string AccountCreationUrl { get; init; }
        public int SortingNumber { get; init; }
        public bool IsSuspended { get; init; }
        public string WebSite { get; init; }
        public bool IsCopyHelpButtonEnabled { get; init; }
        public bool CreateFollowerConfirmation { get; init; }
        public bool IsSignalLinkEnabled { get; init; }
        public int CopyStrategyProviderLastDealHours { get; init; }
        public bool IsInviteAppEnabled { get; init; }
        public bool IsAutomateEnabled { get; init; }
        public string CurrentReleasedVersion { get; init; }
        public string CurrentReleasedVersionHuawei { get; init; }
        public string CurrentReleasedVersionAmazon { get; init; }
        public string CurrentReleasedVersionWebsite { get; init; }
        public bool NewAuthReq { get; init; }
        public bool IsUSTradingEnabled { get; init; }
    }

    /// <summary>
    /// A request the server has already answered with success: a completion handler runs when added.
    /// </summary>
    private sealed class AnsweredRequest(object request) : IServerRequest
    {
        public string ClientMessageId => request.GetHashCode().ToString();

        public event Action<OperationResultArgs> Complete
        {
            // Invokes the handler inside add with an Ok result and keeps no reference to it. Each
            // handler therefore runs exactly once, before += returns, and remove has nothing to
            // do.
            add => value(new OperationResultArgs(OperationResult.Ok));
            remove { }
        }

        public event Action Success
        {
            // Works the same as Complete: the handler runs during add and is not stored.
            add => value();
            remove { }
        }
    }

    /// <summary>
    /// Any interface with neutral answers: actions handed to it run at once (a dispatcher on the
    /// calling thread), interfaces come back as more neutral objects, everything else as default.
    /// </summary>
    public class Defaults : DispatchProxy
    {
        /// <summary>
        /// T must be an interface, since DispatchProxy.Create accepts only interface types.
        /// </summary>
        public static T Of<T>() where T : class => (T)Of(typeof(T));

        private static object Of(Type type) => Create(type, typeof(Defaults));

        protected override object Invoke(MethodInfo targetMethod, object[] args)
        {
            // Runs only arguments whose runtime type is the parameterless Action, in argument
            // order, before a return value is chosen; this is what makes dispatcher calls run on
            // the calling thread. A null argument array counts as empty.
            foreach (var action in (args ?? []).OfType<Action>())
            {
                action();
            }

            var returnType = targetMethod.ReturnType;
            if (returnType == typeof(void))
            {
                return null;
            }

            // A Task return comes back already completed, so an awaiting caller continues at once.
            if (typeof(Task).IsAssignableFrom(returnType))
            {
                return Task.CompletedTask;
            }

            if (returnType.IsInterface)
            {
                // Interfaces return another proxy, so chained calls such as a property of a
                // property still get neutral answers instead of null.
                return Of(returnType);
            }

            // Value types get their zero value through Activator, for example false for bool and 0
            // for int. Classes, strings included, get null.
            return returnType.IsValueType ? Activator.CreateInstance(returnType) : null;
        }
    }
}
