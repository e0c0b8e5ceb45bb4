/*
 * Checks that dragging a selected position's stop loss line on the chart sends one modify request
 * with the dragged stop loss and no take profit. The position view model comes from the program's
 * container through its factory delegate. The trade command factory stub records each stop loss
 * and the second protection value it is asked for, and it returns a command that has already
 * completed. The touch, wait, scroll and release are called in the order a finger would make them.
 */
using Core.Container;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Account;
using Mobile.Domain.Analytic;
using Mobile.Domain.Application.Events;
using Mobile.Domain.Context;
using Mobile.Domain.Instrumentation;
using Mobile.Domain.Listeners;
using Mobile.Domain.Protection;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading;
using Mobile.Domain.Trading.Modify;
using Mobile.Domain.Trading.Positions;
using Mobile.ViewModels.Chart;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.FullScreenChart;
using Mobile.ViewModels.Chart.Trades;
using Mobile.ViewModels.Chart.Trades.Positions;
using Mobile.ViewModels.Chart.Trades.Positions.Protection.Details;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Services.QuickTrade;

namespace Mobile.ViewModels.Tests;

/// <summary>
/// A selected position on the chart, made by the program's container as the chart's collection makes it: a drag of its
/// stop loss line sends the dragged stop loss and leaves the take profit, which was not set, as it is.
/// </summary>
public class ChartTradeDragTests
{
    [Fact]
    public async Task A_dragged_stop_loss_is_sent_alone()
    {
        ThreadAssert.RegisterMainThread(Environment.CurrentManagedThreadId);
        // No global dispatcher is set; the registered UI dispatcher is a stub.
        Core.Tools.InfrastructureServices.MainThreadDispatcher = null;
        // Holds each request's stop loss price and the LanmeTor value passed with it.
        var sent = new List<(decimal? StopLoss, decimal? LanmeTor)>();
        // The third assembly supplies the deferred events that the view model needs.
        var container = new ExportContainer([typeof(ChartPositionViewModel).Assembly, typeof(PositionProtectionFactory).Assembly, typeof(Core.Tools.Timers.DeferredEvent.DeferredEventsFactory).Assembly]);
        container.RegisterInstance(Stub.Of<ITradingCommandService>());
        container.RegisterInstance(Stub.Of<IUIThreadDispatcher>());
        container.RegisterInstance(Stub.Of<INavigationService>());
        // The account info's updated event is a stub.
        container.RegisterInstance(Stub.Of<ITradingAccountInfoRepository>(("TradingAccountInfo", Stub.Of<ITradingAccountInfo>(("UpdatedEvent", Stub.Of<IEvent<IUpdatedEventListener>>())))));
        container.RegisterInstance(Stub.Of<IAnalyticService>());
        // the trade's entry label and the protections' profit are not dragged
        container.RegisterInstance(Stub.Of<IPositionEntryPriceViewModelFactory>());
        // Each Create returns a new stub value source.
        container.RegisterInstance(Stub.Of<IProtectionProfitFormattedWithPrefixValueSourceFactory>(
            ("Create", (Func<object[], object>)(_ => Stub.Of<IProtectionProfitFormattedWithPrefixValueSource>()))));
        container.RegisterInstance(Stub.Of<IQuickTradeService>());
        container.RegisterInstance(Stub.Of<ITradeCommandFactory>(("ModifyPositionCommand", (Func<object[], object>)(args =>
        {
            // A null stop loss argument gives a null price through the ?. operator.
            sent.Add((((AbsoluteStopLoss)args[1])?.Price, (decimal?)args[2]));
            // The command is returned already in the Completed state.
            return Stub.Of<IModifyPositionCommand>(("State", TradeCommandState.Completed));
        }))));
        // A buy position entered at 1.10100, with its stop loss at 1.09800 and no take profit.
        var position = Stub.Of<IPosition>(("Symbol", TestSymbols.Create(bid: 1.10000m, ask: 1.10020m)), ("TradeSide", TradeSide.Buy),
            ("EntryPrice", 1.10100m), ("StopLoss", (decimal?)1.09800m), ("Id", 20L));
        // The chart's selection holds this position on both threads.
        var selected = Stub.Of<IThreadSafeNullableContext<IDomainObjectWithId>>(("MainThreadValue", position), ("UiThreadValue", position));
        var chart = Stub.Of<IThreadSafeChartContext>(("SelectedPriceScrollableItemContext", selected));
        var panel = Stub.Of<IPanelContext>(("ChartContext", Stub.Of<IChartContext>(("ThreadSafeChartContext", chart))));

        // Made the way the chart's collection makes it, through the container's factory delegate.
        using var trade = container.Resolve<Func<IPosition, IPanelContext, ChartPositionViewModel>>()(position, panel);
        // The touch lands on the stop loss line.
        trade.TouchDown(PriceScrollableViewModelTap.TappedOnStopLossProtection);
        // a release within 80 ms of the touch is a tap
        await Task.Delay(200);
        // Drags the line to 1.09500.
        trade.Scroll(1.09500);
        // Releasing ends the drag and sends the request.
        trade.TouchUp();

        // Exactly one request: the new stop loss and null for the unset value.
        Assert.Equal([(1.09500m, (decimal?)null)], sent);
    }
}
