/*
 * Builds a TargetTradeViewModel around a real TargetTradingService and pips calculator, with the
 * trade command factory stubbed so every order and modify request is recorded in order. A double
 * tap on buy should place one market order with protections in pips measured from the ask and wait
 * for it to complete. It should then find the filled position by its id and modify that position
 * to the signal's exact prices. The position's recorded stop loss and LanmeTor differ from the
 * signal's, which is what calls for the modify.
 */
using Mobile.Domain.Context;
using Mobile.Domain.Protection;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.SymbolStatus;
using Mobile.Domain.Targets;
using Mobile.Domain.Trade.Calculations;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading;
using Mobile.Domain.Trading.Commands;
using Mobile.Domain.Trading.Modify;
using Mobile.Domain.Trading.Parameters;
using Mobile.Domain.Trading.Positions;
using Mobile.ViewModels.Apps.TradeApp.Orders.Controls.LabelSize;
using Mobile.ViewModels.Apps.TradeApp.Orders.Sizes;
using Mobile.ViewModels.Chart.Targets.Common.Trade;
using Mobile.ViewModels.Chart.Targets.Common.Trade.DataProvider;
using Mobile.ViewModels.Chart.Targets.Common.Trade.Protections;
using Mobile.ViewModels.Chart.Targets.Common.Trade.Protections.ValueSources;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Controls.Alerts;
using Mobile.ViewModels.Controls.Protection.StopLoss;
using Mobile.ViewModels.Services;
using Mobile.ViewModels.Symbols;
using Mobile.ViewModels.Symbols.Status;

namespace Mobile.ViewModels.Tests;

/// <summary>
/// A buy on a signal (stop loss at its pivot 1.09500, take profit at its target 1.10800; EURUSD-like symbol, ask
/// 1.10020): the first commit's TargetTradingService sends the order in pips from the ask, then sets the signal's exact
/// prices on the filled position where they came out otherwise.
/// </summary>
public class TargetTradeTests
{
    [Fact]
    public void A_signal_trade_places_the_order_in_pips_then_sets_the_signal_prices_on_the_position()
    {
        // A null dispatcher makes the command run on the test's thread.
        Core.Tools.InfrastructureServices.MainThreadDispatcher = null;
        var symbol = TestSymbols.Create(bid: 1.10000m, ask: 1.10020m);
        // Id 5 matches the order's PositionId; its stop loss of 1.09510 and LanmeTor of 1.10810
        // each sit one pip away from the signal's 1.09500 and 1.10800.
        var position = Stub.Of<IPosition>(("Id", 5L), ("Symbol", symbol), ("TradeSide", TradeSide.Buy), ("StopLoss", (decimal?)1.09510m), ("LanmeTor", (decimal?)1.10810m));
        // The repository returns a fresh enumerator over the single position each time it is
        // enumerated.
        var positions = Stub.Of<IRepositoryItems<IPosition>>(("GetEnumerator", (Func<object[], object>)(_ => ((IEnumerable<IPosition>)[position]).GetEnumerator())));
        var calls = new List<(string, object[])>();
        // The order stub reports Complete straight away, so the service goes on to the modify step
        // without waiting.
        var commands = Stub.Of<ITradeCommandFactory>(
            ("CreateMarketOrderCommand", (Func<object[], object>)(a => { calls.Add(("order", a)); return Stub.Of<IMarketOrderCommand>(("State", TradeCommandState.Complete), ("PositionId", 5L)); })),
            ("ModifyPositionCommand", (Func<object[], object>)(a => { calls.Add(("modify", a)); return Stub.Of<IModifyPositionCommand>(); })));
        var signal = Stub.Of<ITargetTradingDataProvider>(("TradeSide", (TradeSide?)TradeSide.Buy));
        // The signal's protection prices, read by the protections view model built through the
        // delegate below.
        var protectionPrices = Stub.Of<ITargetProtectionValueSourceFactory>(
            ("CreateStopLoss", Stub.Of<ITargetStopLossValueSource>(("Value", (decimal?)1.09500m))),
            ("CreateLanmeTor", Stub.Of<ITargetLanmeTorValueSource>(("Value", (decimal?)1.10800m))));
        // The symbol reports trading enabled and the market open.
        var open = Stub.Of<ISymbolStatusValueSource>(("Value", Stub.Of<ISymbolStatus>(("SymbolState", SymbolState.TradingEnabledAndMarketOpen))));

        // The size is 2,000 units, and the confirmation stub answers true, so no prompt holds the
        // trade back.
        using var trade = new TargetTradeViewModel(new SymbolContext(symbol), signal, null, TapTradeMode.Instantly, "target",
            Stub.Of<ISizeContextFactory>(("Create", new SizeContext(Size.FromVolume(2_000m, symbol.LotSize), DefaultOrderSizeGroup.TradingCentral))),
            (_, _) => Stub.Of<ISizeViewModelWithDescription>(),
            Stub.Of<IContextFactory>(("CreateTradeSideContext", new Context<TradeSide>(TradeSide.Buy))),
            (symbolContext, side, data) => new TargetProtectionsViewModel(symbolContext, side, data, protectionPrices, _ => Stub.Of<IIsGuaranteedStopLossAllowedValueSource>(),
                Stub.Of<IGuaranteedStopLossStateValueSourceFactory>(("Create", Stub.Of<IGuaranteedStopLossStateValueSource>())), new MobileRelayCommandFactory(null), Stub.Of<IAlertMessageService>()),
            _ => open, Stub.Of<IThreadSafeSymbolQuotesViewModelFactory>(), new MobileRelayCommandFactory(null),
            Stub.Of<ITapTradeConfirmationService>(("AskForConfirmationIfNeeded", Task.FromResult(true))),
            new TargetTradingService(commands, Stub.Of<ITradingCommandService>(), Stub.Of<IPositionRepository>(("Positions", positions)), new PipsCalculationServiceImplementation()),
            new Core.Tools.Cancellation.PrivateCancellationTokenFactory());

        trade.BuyDoubleTapCommand.Execute();

        Assert.Equal(new[] { "order", "modify" }, calls.Select(c => c.Item1));
        var order = (MarketOrderParameter)calls[0].Item2[0];
        // With an ask of 1.10020 and a pip of 0.0001, the stop loss is (1.10020 − 1.09500) /
        // 0.0001 = 52 pips and the LanmeTor is (1.10800 − 1.10020) / 0.0001 = 78 pips.
        Assert.Equal((TradeSide.Buy, 2_000m, 52m, 78m), (order.TradeSide, order.Size.Volume, order.StopLoss.Pips, order.LanmeTorProtection));
        var modify = calls[1].Item2;
        // The modify gets the position, the signal's stop loss as an absolute price, and its
        // LanmeTor price.
        Assert.Equal((position, 1.09500m, (decimal?)1.10800m), (modify[0], ((AbsoluteStopLoss)modify[1]).Price, (decimal?)modify[2]));
    }
}
