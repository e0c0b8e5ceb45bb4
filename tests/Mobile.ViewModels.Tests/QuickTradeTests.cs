using System.Reflection;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Application.Events;
using Mobile.Domain.Assets.DepositAsset;
using Mobile.Domain.Context;
using Mobile.Domain.Listeners;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.SymbolStatus;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading;
using Mobile.Domain.Trading.Parameters;
using Mobile.Domain.Trading.Protection;
using Mobile.ViewModels.Apps.TradeApp.Orders.Controls.LabelSize;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.ViewModels.Persistence.Mementoes;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Services.Dialogs;
using Mobile.ViewModels.Services.QuickTrade;
using Mobile.ViewModels.Symbols.Status;
using Mobile.ViewModels.Symbols.Trade.QuickTrade;

namespace Mobile.ViewModels.Tests;

/// <summary>
/// The one-tap buttons of the overview's quick-trade card: the quick-trade settings' mode decides which tap sends a
/// market order of the card's size and whether the tap-trade confirmation asks first, and the order carries the
/// settings' stop loss, take profit and market range (EURUSD-like symbol, one lot).
/// </summary>
public class QuickTradeTests
{
    private QuickTradeService _settings;
    private readonly QuickTradeStopLossMemento _stopLoss = new();
    private readonly QuickTradeLanmeTorMemento _lanmeTor = new();
    private readonly QuickTradeMarketRangeMemento _marketRange = new();
    private readonly Recorder _orders;
    private readonly Recorder _commands;
    private readonly ITradeCommandFactory _commandFactory;
    private bool _userConfirms;
    private int _questions;

    public QuickTradeTests()
    {
        // Other tests leave a stand-in main-thread dispatcher that runs nothing; the commands here run on the calling thread.
        Core.Tools.InfrastructureServices.MainThreadDispatcher = null;
        _commandFactory = Recorder.Of<ITradeCommandFactory>(out _commands);
        Recorder.Of<ITradingCommandService>(out _orders);
    }

    private SymbolQuickTradeViewModel CreateCard()
    {
        var account = Stub.Of<ITradingAccountInfoRepository>(
            ("TradingAccountInfo", Stub.Of<ITradingAccountInfo>(("UpdatedEvent", Stub.Of<IEvent<IUpdatedEventListener>>()))));
        var dialogs = Recorder.Of<IDialogService>(out var asked);
        asked.Answer = () => { _questions++; return Task.FromResult(DialogResult.Success(_userConfirms)); };
        var status = Stub.Of<ISymbolStatusValueSource>(("Value", Stub.Of<ISymbolStatus>(("SymbolState", SymbolState.TradingEnabledAndMarketOpen))));
        return new SymbolQuickTradeViewModel(new SymbolContext(TestSymbols.Create(bid: 1.10000m, ask: 1.10020m)),
            new SizeContext(Size.FromVolume(100_000m, 100_000m), DefaultOrderSizeGroup.QuickTradePanel), "symbolWindow",
            _ => status, null, new MobileRelayCommandFactory(null),
            new TapTradeConfirmationService(dialogs, Stub.Of<ISizeFormatter>(), account, Stub.Of<IDepositAssetProvider>()),
            _commandFactory, (ITradingCommandService)_orders.Proxy,
            _settings = new QuickTradeService(new Lazy<QuickTradeServiceMemento>(() => new QuickTradeServiceMemento()), account, Stub.Of<IBuildConfiguration>()),
            new Core.Tools.Cancellation.PrivateCancellationTokenFactory(),
            new QuickTradeSettingsService(new QuickTradeMarketRangeSettingsService(_marketRange, Stub.Of<IBuildConfiguration>()),
                new QuickTradeStopLossSettingsService(_stopLoss, _settings), new QuickTradeLanmeTorSettingsService(_lanmeTor, _settings)),
            (_, _) => Stub.Of<ISizeViewModelWithDescription>());
    }

    private MarketOrderParameter[] SentOrders() => _commands.Calls
        .Where(c => c.Method == nameof(ITradeCommandFactory.CreateMarketOrderCommand)).Select(c => (MarketOrderParameter)c.Args[0]).ToArray();

    [Fact]
    public void The_mode_decides_which_tap_trades_and_whether_it_is_confirmed_first()
    {
        using var card = CreateCard();

        // Single tap with confirmation (a new user's mode): a No sends nothing, a Yes sends the order.
        card.BuySingleTapCommand.Execute();
        Assert.Equal((1, 0), (_questions, SentOrders().Length));
        _userConfirms = true;
        card.BuySingleTapCommand.Execute();
        Assert.Equal((2, 1), (_questions, SentOrders().Length));

        // The settings tab sets the mode through the service. Single tap: the tap sends at once; a double tap is no trade of this mode.
        _settings.Mode = QuickTradeMode.SingleTap;
        card.SellSingleTapCommand.Execute();
        card.SellDoubleTapCommand.Execute();
        Assert.Equal((2, 2), (_questions, SentOrders().Length));

        // Double tap: only the double tap trades.
        _settings.Mode = QuickTradeMode.DoubleTap;
        card.BuySingleTapCommand.Execute();
        card.BuyDoubleTapCommand.Execute();

        var orders = SentOrders();
        Assert.Equal(new[] { TradeSide.Buy, TradeSide.Sell, TradeSide.Buy }, orders.Select(o => o.TradeSide));
        Assert.All(orders, o => Assert.Equal((100_000m, "EURUSD"), (o.Size.Volume, o.SymbolModel.Name)));
        Assert.Equal(3, _orders.Calls.Count(c => c.Method == nameof(ITradingCommandService.ExecuteCommandWithNotification)));
    }

    [Fact]
    public void The_order_takes_the_quick_trade_settings_stop_loss_take_profit_and_market_range()
    {
        using var card = CreateCard();
        _settings.Mode = QuickTradeMode.SingleTap;

        // As Settings > QUICK TRADE stores them: the stop loss at -30 pips, the take profit at 45; the range off.
        (_stopLoss.IsEnabled, _stopLoss.Pips, _lanmeTor.IsEnabled, _lanmeTor.Pips) = (true, -30m, true, 45m);
        card.BuySingleTapCommand.Execute();
        var order = Assert.Single(SentOrders());
        Assert.Equal((30m, OrderTriggerMethod.Trade, 45m), (order.StopLoss.Pips, order.StopLoss.TriggerMethod, order.LanmeTorProtection));

        // The range on: a market range order from the price of the side; both protections off: none is sent.
        (_marketRange.IsEnabled, _marketRange.SlippageInPipsDecimal, _stopLoss.IsEnabled, _lanmeTor.IsEnabled) = (true, 3m, false, false);
        card.SellSingleTapCommand.Execute();
        var ranged = (MarketRangeOrderParameter)Assert.Single(_commands.Calls, c => c.Method == nameof(ITradeCommandFactory.CreateMarketRangeOrderCommand)).Args[0];
        Assert.Equal((TradeSide.Sell, 3m, 1.10000m), (ranged.TradeSide, ranged.SlippageInPips, ranged.BaseSlippagePrice));
        Assert.Equal((null, null), (ranged.StopLoss, ranged.LanmeTorProtection));
    }

    /// <summary>
    /// Records the calls made on an interface; a method returning a task answers through Answer.
    /// </summary>
    public class Recorder : DispatchProxy
    {
        public List<(string Method, object[] Args)> Calls { get; } = new();

        public Func<Task<DialogResult<bool>>> Answer { get; set; }

        public object Proxy { get; private set; }

        public static T Of<T>(out Recorder recorder) where T : class
        {
            var proxy = Create<T, Recorder>();
            recorder = (Recorder)(object)proxy;
            recorder.Proxy = proxy;
            return proxy;
        }

        protected override object Invoke(MethodInfo targetMethod, object[] args)
        {
            Calls.Add((targetMethod.Name, args));
            if (targetMethod.ReturnType == typeof(Task<DialogResult<bool>>)) return Answer();
            var returnType = targetMethod.ReturnType;
            return returnType == typeof(void) || !returnType.IsValueType ? null : Activator.CreateInstance(returnType);
        }
    }
}
