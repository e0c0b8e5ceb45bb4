/*
 * Builds TradingAccountInfoRepository over FakeServerCommunicator, with an account that has no
 * positions and a margin service fixed at two deposit digits. It then feeds the repository a
 * ready-account answer, a trader update and a deposit execution. The repository is expected to
 * send its ready-account request as soon as it is built against a ready server and to fill
 * TradingAccountInfo from the answer. It should raise Updated on each change, raise
 * LeverageChanged only when the leverage moves, and zero the balance once the server stops being
 * ready.
 */
using Core.Protobuf.Server.Common;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Events;
using Mobile.Domain.Application.Events.Simple;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Listeners;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Trade.Calculations;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.ValueSources;
using Mobile.Infrastructure.Server.Repositories.TradingAccount;

namespace Mobile.Infrastructure.Server.Tests;

public class TradingAccountInfoRepositoryTests
{
    [Fact]
    public void The_trader_answer_fills_the_account_and_a_trader_update_moves_the_balance()
    {
        ThreadAssert.RegisterMainThread(Environment.CurrentManagedThreadId);
        var server = new FakeServerCommunicator();
        server.SetReady(true);
        var repository = new TradingAccountInfoRepository(
            server,
            new Lazy<IPositionRepository>(() => new NoPositions()),
            new Lazy<IMarginCalculationService>(() => new MarginCalculationService(new TwoDigits())),
            new MarginPerSymbolCalculationStrategyFactory());
        var info = repository.TradingAccountInfo;
        var updates = 0;
        var leverages = new List<decimal>();
        info.Updated += () => updates++;
        info.LeverageChanged += leverages.Add;

        // The repository is not ready until the answer arrives, although its one request has
        // already gone out.
        Assert.False(repository.IsReady);
        Assert.IsType<ProtoReadyAccountReq>(Assert.Single(server.SentRequests));

        // The time is kept in UTC so it comes back unchanged from the round trip through Unix
        // milliseconds in Trader.
        var registered = new DateTime(2026, 3, 1, 12, 0, 0, DateTimeKind.Utc);
        server.Push(new ProtoReadyAccountRes { Trader = Trader(balance: 1_000_000, version: 1, registered) });

        Assert.True(repository.IsReady);
        Assert.Equal(42_001L, info.Login);
        Assert.Equal("Demo Broker", info.BrokerName);
        // A balance of 1_000_000 at MoneyDigits 2 is 1_000_000 / 100 = 10_000.00.
        Assert.Equal(10_000m, info.Balance);
        Assert.Equal(1L, info.BalanceVersion);
        // LeverageInCents 10_000 / 100 = 100.
        Assert.Equal(100m, info.Leverage);
        Assert.Equal(50m, info.MarginStopoutLevel);
        Assert.Equal(TraderAccessRights.CloseOnly, info.AccessRights);
        // The proto GROSS account type is expected to read as Hedged.
        Assert.Equal(AccountType.Hedged, info.TraderAccountType);
        Assert.Equal(TotalMarginCalculationType.Sum, info.TotalMarginCalculationType);
        Assert.Equal(registered, info.RegistrationDate);
        // With no positions, no margin is in use.
        Assert.Equal(0m, info.UsedMargin);
        Assert.Equal([100m], leverages);
        // The answer raises Updated once and LeverageChanged once, with 100.
        Assert.Equal(1, updates);

        // A closing deal: the server sends the trader again with the realised profit in the balance.
        server.Push(new ProtoTraderUpdatedEvent { Trader = Trader(balance: 1_012_550, version: 2, registered) });

        // 1_012_550 / 100 = 10_125.50.
        Assert.Equal(10_125.50m, info.Balance);
        Assert.Equal(2L, info.BalanceVersion);
        Assert.Equal(2, updates);
        // The update carries the same leverage of 100, so LeverageChanged does not fire a second
        // time.
        Assert.Equal([100m], leverages);

        // A deposit arrives as an execution carrying the new balance.
        server.Push(new ProtoExecutionEvent
        {
            ExecutionType = ProtoExecutionType.DEPOSIT_WITHDRAW,
            DepositWithdraw = new ProtoDepositWithdraw { Delta = 100_000, Balance = 1_112_550, MoneyDigits = 2 },
        });

        // 1_112_550 / 100 = 11_125.50, which is also the previous 10_125.50 plus the 1_000.00
        // delta.
        Assert.Equal(11_125.50m, info.Balance);
        Assert.Equal(3, updates);

        server.SetReady(false);

        Assert.False(repository.IsReady);
        // Losing readiness resets the balance to 0.
        Assert.Equal(0m, info.Balance);
    }

    /// <summary>
    /// Only the balance, the balance version and the registration time vary; every other field is
    /// the same in every trader sent.
    /// </summary>
    private static ProtoTrader Trader(long balance, long version, DateTime registered) => new()
    {
        TraderId = 7, Login = 42_001, Balance = balance, MoneyDigits = 2, AccountType = ProtoAccountType.GROSS, BrokerName = "Demo Broker",
        LeverageInCents = 10_000, AccessRights = ProtoAccessRights.CloseOnly, BalanceVersion = version, MarginStopOutLevel = 50,
        TotalMarginCalculationType = ProtoTotalMarginCalculationType.SUM, RegistrationTimestamp = new DateTimeOffset(registered).ToUnixTimeMilliseconds(),
    };

    private sealed class TwoDigits : IDepositAssetDigitsEagerValueSource
    {
        /// <summary>
        /// The deposit asset always has two digits. Invalidated never fires, because its handlers
        /// are dropped.
        /// </summary>
        public int Value => 2;

        public IEvent<IInvalidatedEventListener> InvalidatedEvent { get; } = new Event<IInvalidatedEventListener>();

        public event Action Invalidated { add { } remove { } }

        public void Dispose()
        {
        }
    }

    /// <summary>An account with no open positions.</summary>
    private sealed class NoPositions : ReadyStatusProviderBase, IPositionRepository
    {
        /// <summary>
        /// One empty collection serves as both Positions and Items.
        /// </summary>
        private readonly RepositoryItemsCollection<IPosition> _positions = new();

        public IRepositoryItems<IPosition> Positions => _positions;
        public IRepositoryItems<IPosition> Items => _positions;
        public ISimpleEvent<PositionUpdatedArgs> PositionUpdatedEvent { get; } = new SimpleEvent<PositionUpdatedArgs>();
        public bool IsLoading => false;

        public event Action IsLoadingChanged { add { } remove { } }
        public event Action PositionsListReceived { add { } remove { } }
        public event Action<IPosition> PositionOpened { add { } remove { } }
        public event Action<IPosition, Quote> PositionClosedByStopLoss { add { } remove { } }
        public event Action<IPosition, Quote> PositionClosedByLanmeTor { add { } remove { } }
        public event Action<PositionClosedArgs> PositionClosed { add { } remove { } }
        public event Action<IReadOnlyCollection<IPosition>> PreviewPositionsAdded { add { } remove { } }

        public long? GetOpenOrderId(IPosition position) => null;

        /// <summary>
        /// The search runs over the empty collection, so every id yields null.
        /// </summary>
        public IPosition GetPositionById(long id) => _positions.FirstOrDefault(position => position.Id == id);

        public void Dispose()
        {
        }
    }
}
