/*
 * Runs the real position and order repositories against FakeServerCommunicator. Each repository's
 * trades-list provider sends the list request when it is built. Pushing a ProtoReadyTradesListRes
 * makes the repositories ready and loads open positions and resting orders. Execution, margin and
 * trailing stop loss events then change them in place, and setting the connection not ready
 * empties and resets them. Local fakes resolve the one symbol, supply account info and offer no
 * currency conversion.
 */
using Core.Protobuf.Server.Common;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Events;
using Mobile.Domain.Application.Events.Simple;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Exchangers;
using Mobile.Domain.Legacy;
using Mobile.Domain.Promises;
using Mobile.Domain.Protection;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Exchangers.Defer;
using Mobile.Domain.Symbols.Promises;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Symbols.TradingSessions;
using Mobile.Domain.Symbols.Trend;
using Mobile.Domain.Trade.Calculations;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading.Orders;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.Trading.Protection;
using Mobile.Infrastructure.Server.Repositories.Orders;
using Mobile.Infrastructure.Server.Repositories.Positions;
using Mobile.Infrastructure.Server.Repositories.TradingAccount;
using Mobile.Infrastructure.Server.Translators;

namespace Mobile.Infrastructure.Server.Tests;

public class PositionAndOrderRepositoriesTests
{
    /// <summary>
    /// Every trade, deal and symbol here uses id 1, the only id OneSymbolRepository resolves.
    /// </summary>
    private const long SymbolId = 1;

    [Fact]
    public void A_filled_order_opens_a_position_and_a_closing_fill_closes_it()
    {
        ThreadAssert.RegisterMainThread(Environment.CurrentManagedThreadId);
        var server = new FakeServerCommunicator();
        server.SetReady(true);
        var symbols = new OneSymbolRepository();
        // Both repositories share this provider, so one request and one pushed list feed them
        // both.
        var tradesList = new ProtoReadyTradesListProvider(server);
        var positions = new PositionRepository(server, tradesList, symbols, new ProtoPositionToPositionTranslator(new IdleExchangers()), new ProtoMarginChangedEventSource(server),
            new ProtoTrailingSLChangedEventSource(server));
        var orders = new OrderRepository(server, tradesList, symbols,
            new ProtoOrderToOrderTranslator(new PipsCalculationServiceImplementation(), new Lazy<ITradingAccountInfoRepository>(() => new AccountInfo())));

        var created = new List<IOrder>();
        var filled = new List<OrderFilledEventArgs>();
        var opened = new List<IPosition>();
        var closed = new List<PositionClosedArgs>();
        orders.OrderCreated += created.Add;
        orders.OrderFilled += filled.Add;
        positions.PositionOpened += opened.Add;
        positions.PositionClosed += closed.Add;

        // The request is already sent by construction, and positions report loading until the list
        // arrives.
        Assert.Contains(server.SentRequests, r => r is ProtoReadyTradesListReq);
        Assert.True(positions.IsLoading);

        // The trades list: no position yet, one resting limit order.
        var list = new ProtoReadyTradesListRes();
        // An accepted good-till-cancel limit order, which rests and so is listed among the orders.
        list.PendingOrder.Add(new ProtoOrder
        {
            OrderId = 5, TradeData = TradeData(ProtoTradeSide.BUY, 100_000), OrderType = ProtoOrderType.LIMIT,
            OrderStatus = ProtoOrderStatus.ORDER_STATUS_ACCEPTED, LimitPrice = 1.1, TimeInForce = ProtoTimeInForce.GOOD_TILL_CANCEL,
        });
        // One push makes both repositories ready: no positions, one order.
        server.Push(list);

        Assert.True(positions.IsReady);
        Assert.False(positions.IsLoading);
        Assert.Empty(positions.Positions);
        Assert.True(orders.IsReady);
        Assert.Equal(5L, Assert.Single(orders.Orders).Id);

        // A market order: accepted, then filled into position 20.
        var marketOrder = new ProtoOrder
        {
            OrderId = 10, TradeData = TradeData(ProtoTradeSide.BUY, 100_000), OrderType = ProtoOrderType.MARKET,
            OrderStatus = ProtoOrderStatus.ORDER_STATUS_ACCEPTED, TimeInForce = ProtoTimeInForce.IMMEDIATE_OR_CANCEL,
        };
        // The accepted event raises OrderCreated for order 10 once; the later fill does not create
        // it again.
        server.Push(new ProtoExecutionEvent { ExecutionType = ProtoExecutionType.ORDER_ACCEPTED, Order = marketOrder });
        // The fill repeats order id 10 and adds the position it went into, the price and the
        // executed volume.
        var filledOrder = new ProtoOrder
        {
            OrderId = 10, TradeData = TradeData(ProtoTradeSide.BUY, 100_000), OrderType = ProtoOrderType.MARKET,
            OrderStatus = ProtoOrderStatus.ORDER_STATUS_FILLED, TimeInForce = ProtoTimeInForce.IMMEDIATE_OR_CANCEL,
            PositionId = 20, ExecutionPrice = 1.12345, ExecutedVolume = 100_000,
        };
        // One fill event carries the order, the resulting position and the deal together. The
        // order repository reports the fill from it, and the position repository opens position 20
        // from it.
        server.Push(new ProtoExecutionEvent
        {
            ExecutionType = ProtoExecutionType.ORDER_FILLED,
            Order = filledOrder,
            Position = new ProtoPosition
            {
                PositionId = 20, TradeData = TradeData(ProtoTradeSide.BUY, 100_000), PositionStatus = ProtoPositionStatus.POSITION_STATUS_OPEN,
                Price = 1.12345, StopLoss = 1.1,
            },
            Deal = new ProtoDeal { DealId = 30, OrderId = 10, PositionId = 20, Volume = 100_000, FilledVolume = 100_000, SymbolId = SymbolId, ExecutionPrice = 1.12345, TradeSide = ProtoTradeSide.BUY },
        });

        Assert.Equal(10L, Assert.Single(created).Id);
        var fill = Assert.Single(filled);
        Assert.Equal(10L, fill.Order.Id);
        Assert.False(fill.IsPartial);
        // Protocol volumes appear in hundredths: an ExecutedVolume of 100_000 gives 1,000.
        Assert.Equal(1_000m, fill.Order.ExecutedSize.Volume);
        Assert.Equal(20L, fill.Order.PositionId);

        var position = Assert.Single(positions.Positions);
        Assert.Same(position, Assert.Single(opened));
        Assert.Same(position, positions.GetPositionById(20));
        Assert.Equal(TradeSide.Buy, position.TradeSide);
        Assert.Equal(1_000m, position.Volume);
        Assert.Equal(1.12345m, position.EntryPrice);
        // The stop loss comes from the position message; the market order carried none.
        Assert.Equal(1.1m, position.StopLoss);
        // The position remembers order 10 as the order that opened it.
        Assert.Equal(10L, positions.GetOpenOrderId(position));
        // The market order never rests, so only the limit order is listed.
        Assert.Equal(5L, Assert.Single(orders.Orders).Id);

        // Closing it: the opposite order fills and the position comes back closed with the profit.
        server.Push(new ProtoExecutionEvent
        {
            ExecutionType = ProtoExecutionType.ORDER_FILLED,
            Order = new ProtoOrder
            {
                OrderId = 11, TradeData = TradeData(ProtoTradeSide.SELL, 100_000), OrderType = ProtoOrderType.MARKET,
                OrderStatus = ProtoOrderStatus.ORDER_STATUS_FILLED, PositionId = 20, ExecutionPrice = 1.12545, ExecutedVolume = 100_000,
            },
            Position = new ProtoPosition
            {
                PositionId = 20, TradeData = TradeData(ProtoTradeSide.BUY, 0), PositionStatus = ProtoPositionStatus.POSITION_STATUS_CLOSED, Price = 1.12345,
            },
            Deal = new ProtoDeal
            {
                DealId = 31, OrderId = 11, PositionId = 20, Volume = 100_000, FilledVolume = 100_000, SymbolId = SymbolId, ExecutionPrice = 1.12545,
                TradeSide = ProtoTradeSide.SELL,
                ClosePositionDetail = new ProtoClosePositionDetail { EntryPrice = 1.12345, Profit = 200, NetProfit = 200, ClosedVolume = 100_000, MoneyDigits = 2 },
            },
        });

        // The closing event's position has status closed and volume 0, so position 20 leaves the
        // list and PositionClosed fires with the same object that was opened.
        var closing = Assert.Single(closed);
        Assert.Same(position, closing.Position);
        // Profit is in units scaled by MoneyDigits: 200 with 2 digits is 200 / 10^2 = 2.
        Assert.Equal(2m, closing.Profit);
        Assert.Equal(PositionCloseReason.Closed, closing.CloseReason);
        Assert.Equal(31L, closing.ClosingDealDetails.DealId);
        Assert.Empty(positions.Positions);
        // The closing order's fill is reported too, making two fills in all.
        Assert.Equal(2, filled.Count);

        // A lost connection empties both and makes them not ready.
        var ordersCleared = 0;
        orders.Cleared += () => ordersCleared++;
        // Dropping readiness clears the orders, raises Cleared once and makes both repositories
        // not ready.
        server.SetReady(false);

        Assert.False(positions.IsReady);
        Assert.False(orders.IsReady);
        Assert.Empty(orders.Orders);
        Assert.Equal(1, ordersCleared);
    }

    /// <summary>
    /// The aggregated positions look a closed position up on its update: it comes while the
    /// position is still listed, and the other position stays.
    /// </summary>
    [Fact]
    public void Closing_one_of_two_positions_reports_its_update_while_it_is_listed_and_keeps_the_other()
    {
        ThreadAssert.RegisterMainThread(Environment.CurrentManagedThreadId);
        var server = new FakeServerCommunicator();
        server.SetReady(true);
        // This repository gets its own provider, so only positions are loaded.
        var positions = new PositionRepository(server, new ProtoReadyTradesListProvider(server), new OneSymbolRepository(),
            new ProtoPositionToPositionTranslator(new IdleExchangers()), new ProtoMarginChangedEventSource(server),
            new ProtoTrailingSLChangedEventSource(server));
        var list = new ProtoReadyTradesListRes();
        // Two open buy positions, 20 and 21, with nothing else in the list.
        foreach (var id in new[] { 20L, 21L })
            list.Position.Add(new ProtoPosition { PositionId = id, TradeData = TradeData(ProtoTradeSide.BUY, 100_000), PositionStatus = ProtoPositionStatus.POSITION_STATUS_OPEN, Price = 1.1 });
        server.Push(list);
        var listedWhenUpdated = new List<bool>();
        // The listener checks, at the moment each update arrives, whether the updated position can
        // still be found by id.
        positions.PositionUpdatedEvent.AddListener(new SimpleEventListener<PositionUpdatedArgs>(args => listedWhenUpdated.Add(positions.GetPositionById(args.Position.Id) != null)));

        // A closing fill for position 20 only, with the same shape as in the first test.
        server.Push(new ProtoExecutionEvent
        {
            ExecutionType = ProtoExecutionType.ORDER_FILLED,
            Order = new ProtoOrder
            {
                OrderId = 11, TradeData = TradeData(ProtoTradeSide.SELL, 100_000), OrderType = ProtoOrderType.MARKET,
                OrderStatus = ProtoOrderStatus.ORDER_STATUS_FILLED, PositionId = 20, ExecutionPrice = 1.2, ExecutedVolume = 100_000,
            },
            Position = new ProtoPosition { PositionId = 20, TradeData = TradeData(ProtoTradeSide.BUY, 0), PositionStatus = ProtoPositionStatus.POSITION_STATUS_CLOSED, Price = 1.1 },
            Deal = new ProtoDeal
            {
                DealId = 31, OrderId = 11, PositionId = 20, Volume = 100_000, FilledVolume = 100_000, SymbolId = SymbolId, ExecutionPrice = 1.2, TradeSide = ProtoTradeSide.SELL,
                ClosePositionDetail = new ProtoClosePositionDetail { EntryPrice = 1.1, Profit = 10_000, NetProfit = 10_000, ClosedVolume = 100_000, MoneyDigits = 2 },
            },
        });

        // A single true means one update arrived, and position 20 was still listed when it did; it
        // was removed only afterwards.
        Assert.Equal(new[] { true }, listedWhenUpdated);
        Assert.Equal(21L, Assert.Single(positions.Positions).Id);
    }

    /// <summary>
    /// The server sends no margin with a position: each one's used margin comes in a margin event
    /// and stays through later changes of the position.
    /// </summary>
    [Fact]
    public void A_margin_event_sets_the_used_margin_of_its_position()
    {
        ThreadAssert.RegisterMainThread(Environment.CurrentManagedThreadId);
        var server = new FakeServerCommunicator();
        server.SetReady(true);
        var positions = new PositionRepository(server, new ProtoReadyTradesListProvider(server), new OneSymbolRepository(),
            new ProtoPositionToPositionTranslator(new IdleExchangers()), new ProtoMarginChangedEventSource(server),
            new ProtoTrailingSLChangedEventSource(server));
        var list = new ProtoReadyTradesListRes();
        foreach (var id in new[] { 20L, 21L })
            list.Position.Add(new ProtoPosition { PositionId = id, TradeData = TradeData(ProtoTradeSide.BUY, 100_000), PositionStatus = ProtoPositionStatus.POSITION_STATUS_OPEN, Price = 1.1 });
        server.Push(list);
        var updated = 0;
        // Counts the updates of position 20 alone, so the margin event's effect can be checked
        // apart from other positions.
        positions.GetPositionById(20).Updated += _ => updated++;

        // UsedMargin is scaled by MoneyDigits: 1_100 with 2 digits is 11.
        server.Push(new ProtoMarginChangedEvent { PositionId = 20, UsedMargin = 1_100, MoneyDigits = 2 });
        // The account sums the margins again on a position's update.
        Assert.Equal(1, updated);
        // A replace event carries the position without any margin; the stored 11 must survive it.
        server.Push(new ProtoExecutionEvent
        {
            ExecutionType = ProtoExecutionType.ORDER_REPLACED,
            Position = new ProtoPosition { PositionId = 20, TradeData = TradeData(ProtoTradeSide.BUY, 100_000), PositionStatus = ProtoPositionStatus.POSITION_STATUS_OPEN, Price = 1.1, StopLoss = 1.05 },
        });

        // Position 21 never got a margin event, so it keeps 0.
        Assert.Equal(11m, positions.GetPositionById(20).UsedMargin);
        Assert.Equal(0m, positions.GetPositionById(21).UsedMargin);
    }

    /// <summary>
    /// A position's stop loss options come with it; the server moves a trailing stop loss in an event of its own, which
    /// changes the position's stop loss and reports it to the position's listeners.
    /// </summary>
    [Fact]
    public void A_trailing_stop_loss_event_moves_the_stop_loss_of_its_position()
    {
        ThreadAssert.RegisterMainThread(Environment.CurrentManagedThreadId);
        var server = new FakeServerCommunicator();
        server.SetReady(true);
        var positions = new PositionRepository(server, new ProtoReadyTradesListProvider(server), new OneSymbolRepository(),
            new ProtoPositionToPositionTranslator(new IdleExchangers()), new ProtoMarginChangedEventSource(server),
            new ProtoTrailingSLChangedEventSource(server));
        var list = new ProtoReadyTradesListRes();
        // The trailing flag and the OPPOSITE trigger come in with the position; the guaranteed
        // flag is left unset, which reads as false.
        list.Position.Add(new ProtoPosition
        {
            PositionId = 20, TradeData = TradeData(ProtoTradeSide.BUY, 100_000), PositionStatus = ProtoPositionStatus.POSITION_STATUS_OPEN, Price = 1.1,
            StopLoss = 1.098, TrailingStopLoss = true, StopLossTriggerMethod = ProtoOrderTriggerMethod.OPPOSITE,
        });
        server.Push(list);
        var position = positions.GetPositionById(20);
        var updates = new List<PositionUpdatedArgs>();
        // Listening starts after the load, so only the trailing stop event's update is recorded.
        positions.PositionUpdatedEvent.AddListener(new SimpleEventListener<PositionUpdatedArgs>(updates.Add));

        Assert.Equal((true, OrderTriggerMethod.Opposite, false), (position.IsStopLossTrailing, position.StopLossTriggerMethod, position.IsGuaranteedStopLoss));
        // The event carries only the position id and the new stop price.
        server.Push(new ProtoTrailingSLChangedEvent { PositionId = 20, StopPrice = 1.0995 });

        Assert.Equal(1.0995m, position.StopLoss);
        // The one update marks only StopLoss as changed.
        Assert.Equal(PositionUpdatedFieldsEnum.StopLoss, Assert.Single(updates).UpdatedFieldsEnum);
    }

    [Fact]
    public void A_resting_stop_limit_order_keeps_its_stop_price_expiry_and_protections()
    {
        ThreadAssert.RegisterMainThread(Environment.CurrentManagedThreadId);
        var server = new FakeServerCommunicator();
        server.SetReady(true);
        var orders = new OrderRepository(server, new ProtoReadyTradesListProvider(server), new OneSymbolRepository(),
            new ProtoOrderToOrderTranslator(new PipsCalculationServiceImplementation(), new Lazy<ITradingAccountInfoRepository>(() => new AccountInfo())));

        var list = new ProtoReadyTradesListRes();
        // A buy STOP_LIMIT maps to BuyStopLimit, and the entry price comes from StopPrice, not
        // LimitPrice. The expiry is 3,600,000 ms, one hour, after the trade data's open timestamp,
        // read in UTC.
        list.PendingOrder.Add(new ProtoOrder
        {
            OrderId = 6, TradeData = TradeData(ProtoTradeSide.BUY, 100_000), OrderType = ProtoOrderType.STOP_LIMIT,
            OrderStatus = ProtoOrderStatus.ORDER_STATUS_ACCEPTED, StopPrice = 1.1, LimitPrice = 1.1003,
            TimeInForce = ProtoTimeInForce.GOOD_TILL_DATE, ExpirationTimestamp = 1_765_003_600_000, StopLoss = 1.095, LanmeTor = 1.11,
        });
        server.Push(list);

        var order = Assert.Single(orders.Orders);
        Assert.Equal(TradeCommand.BuyStopLimit, order.TradeCommand);
        Assert.Equal(1.1m, order.EntryPrice);
        Assert.Equal(new DateTime(2025, 12, 6, 6, 46, 40, DateTimeKind.Utc), order.ExpireDate);
        Assert.Equal((1.095m, 1.11m), (order.StopLoss, order.LanmeTor));
    }

    /// <summary>
    /// Every trade shares the symbol id, open timestamp and lot size; only the side and the volume
    /// vary.
    /// </summary>
    private static ProtoTradeData TradeData(ProtoTradeSide side, long volume) => new()
    {
        SymbolId = SymbolId, Volume = volume, TradeSide = side, OpenTimestamp = 1_765_000_000_000, LotSize = 10_000_000,
    };

    /// <summary>
    /// A new Symbol each call, with id 1, EURUSD, 5 and 4 digits, bid 1.12340 and ask 1.12345; the
    /// deal translator tests use it too.
    /// </summary>
    internal static Mobile.Domain.Symbols.Symbol CreateSymbol() =>
        new Mobile.Domain.Symbols.Symbol(
            SymbolId, "EURUSD", new AssetClass(), new SymbolCategory(0, new AssetClass()),
            new VolumeConstraints(1_000m, 10_000_000m, 1_000m, 100_000m), new SizeConstraints(1m, 1_000m, 1m),
            new SymbolQuotes(5, 4, bid: 1.12340m, ask: 1.12345m), Array.Empty<SymbolTradingInterval>(), CreateAsset(), CreateAsset(),
            true, "Euro vs US Dollar", decimal.Zero, string.Empty, new SymbolSwap(decimal.Zero, decimal.Zero), 100_000m, decimal.Zero,
            CommissionType.UsdPerMillionUsdVolume, decimal.Zero, string.Empty, MinCommissionType.Asset, true, false, string.Empty,
            string.Empty, DateTime.UtcNow, true, decimal.Zero, new GracePeriod(0), TimeZoneInfo.Utc, (long?)null, TradingMode.FullAccess,
            false, decimal.Zero, decimal.Zero, decimal.Zero, decimal.Zero, SymbolDistanceType.DistanceInPoints, 0, SwapCalculationType.Pips,
            null, string.Empty, string.Empty, false, decimal.Zero, new EmptySymbolFuturesSettings(), Array.Empty<ISymbolHoliday>(), string.Empty);

    /// <summary>
    /// A currency asset with empty names, used for both of the symbol's assets.
    /// </summary>
    private static Asset CreateAsset() =>
        new Asset(new AssetInfo(0, string.Empty, 0), string.Empty, string.Empty, string.Empty, AssetType.Currency, false, false, false);

    /// <summary>
    /// Knows one symbol and answers at once, as the real repository does once its list is loaded.
    /// </summary>
    private sealed class OneSymbolRepository : ReadyStatusProviderBase, ISymbolRepository
    {
        /// <summary>
        /// Built once per repository, so every lookup returns the same object.
        /// </summary>
        private readonly ISymbol _symbol = CreateSymbol();

        /// <summary>
        /// Ready from construction, so nothing waits for the symbol list.
        /// </summary>
        public OneSymbolRepository() => IsReady = true;

        public event Action<IEnumerable<long>> SymbolsUpdated { add { } remove { } }

        public IPromise<GetSymbolModelPromiseResult> GetSymbolModelById(long symbolId, IPublicCancellationToken cancellationToken) =>
            throw new NotSupportedException("Not used by these tests");

        /// <summary>
        /// Answers at once with one entry for each requested id equal to 1 and drops the rest: ids
        /// [1, 2, 1] give two entries, and an unknown id gives an empty array.
        /// </summary>
        public IPromise<GetSeveralSymbolModelsPromiseResult> GetSeveralSymbolModelsByIds(IEnumerable<long> symbolIds, IPublicCancellationToken cancellationToken) =>
            Promise.WithResult(new GetSeveralSymbolModelsPromiseResult(symbolIds.Where(id => id == _symbol.Id).Select(_ => _symbol).ToArray()));

        public IPromise<GetSymbolModelPromiseResult> GetSymbolModelByName(string symbolName, IPublicCancellationToken cancellationToken) =>
            throw new NotSupportedException("Not used by these tests");

        public IPromise<GetSeveralSymbolModelsPromiseResult> GetSeveralSymbolModelsByNames(IEnumerable<string> symbolNames, IPublicCancellationToken cancellationToken) =>
            throw new NotSupportedException("Not used by these tests");

        public IPromise<GetSymbolModelPromiseResult> GetSymbolByTradingCentralAlias(string symbolAlias, IPublicCancellationToken cancellationToken) =>
            throw new NotSupportedException("Not used by these tests");

        public IPromise<GetSymbolModelPromiseResult> GetSymbolByAutochartistAlias(string symbolAlias, IPublicCancellationToken cancellationToken) =>
            throw new NotSupportedException("Not used by these tests");
    }

    /// <summary>
    /// Gives the order translator a default TradingAccountInfo; it is created lazily, on first use.
    /// </summary>
    private sealed class AccountInfo : ReadyStatusProviderBase, ITradingAccountInfoRepository
    {
        public ITradingAccountInfo TradingAccountInfo { get; } = new TradingAccountInfo();
    }

    /// <summary>
    /// No conversion to the deposit asset is known, so positions show no profit.
    /// </summary>
    private sealed class IdleExchangers : IDepositDeferExchangerWrapperFactory
    {
        /// <summary>
        /// Each call returns a new exchanger that cannot convert, whatever the asset.
        /// </summary>
        public IDeferExchanger CreateExchangerForFromAsset(IAsset fromAsset) => new IdleExchanger();

        public IDeferExchanger CreateExchangerForToAsset(IAsset toAsset) => new IdleExchanger();
    }

    /// <summary>
    /// CanExchange is false and ExchangeRate is null; Exchange throws InvalidOperationException if
    /// it is called.
    /// </summary>
    private sealed class IdleExchanger : IDeferExchanger
    {
        public bool CanExchange => false;

        /// <summary>
        /// A real event instance that nothing here raises, so listeners can attach but are never
        /// notified.
        /// </summary>
        public IEvent<IDeferExchangerChangedListener> ChangedEvent { get; } = new Event<IDeferExchangerChangedListener>();

        public decimal? ExchangeRate => null;

        public bool IsFaulted => false;

        public decimal Exchange(decimal value) => throw new InvalidOperationException("No rate");

        /// <summary>
        /// A new promise that nothing here completes, so related symbols never arrive.
        /// </summary>
        public IPromise<GetRelatedSymbolsPromiseResult> GetRelatedSymbols() => new Promise<GetRelatedSymbolsPromiseResult>();

        public string GetTroubleshootingState() => "idle";

        public void Dispose()
        {
        }
    }
}
