using Core.Container;
using Core.Tools;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Configuration;
using Mobile.Domain.Application.Events;
using Mobile.Domain.Context;
using Mobile.Domain.Listeners;
using Mobile.Domain.Localization;
using Mobile.Domain.Protection;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.Trading.Protection;
using Mobile.Domain.ValueSources;
using Mobile.LocalizedStrings;
using Mobile.ViewModels.Controls.Protections;
using Mobile.ViewModels.Controls.Protections.Items;
using Mobile.ViewModels.ValueSources.Profit;

namespace Mobile.ViewModels.Tests;

/// <summary>
/// The stop loss editor of the modify-position page, made by the program's container for an open
/// buy position (EURUSD-like symbol, bid 1.10000).
/// </summary>
public class ModifyPositionStopLossTests
{
    private readonly ExportContainer _container = new([typeof(ModifyPositionStopLossViewModelFactory).Assembly, typeof(PriceCalculationService).Assembly, typeof(Core.Tools.Timers.DeferredEvent.DeferredEventsFactory).Assembly]);

    public ModifyPositionStopLossTests()
    {
        InfrastructureServices.MainThreadDispatcher ??= Stub.Of<IMainThreadDispatcher>();
        _container.RegisterInstance(Stub.Of<IProfitValuesFactory>(
            ("GrossProfitInDepositAsset", Stub.Of<IValueSourcePerDependency<decimal?>>()),
            ("GrossProfitInBalancePercentage", Stub.Of<IValueSourcePerDependency<decimal?>>())));
        _container.RegisterInstance(Stub.Of<ITradingAccountInfoRepository>(
            ("TradingAccountInfo", Stub.Of<ITradingAccountInfo>(("UpdatedEvent", Stub.Of<IEvent<IUpdatedEventListener>>())))));
        _container.RegisterInstance(Stub.Of<ICurrentCultureService>(("CurrentCultureChangedEvent", Stub.Of<IEvent<ICurrentCultureChangedListener>>())));
        _container.RegisterInstance(Stub.Of<IBuildConfiguration>());
        _container.RegisterInstance(Stub.Of<IMainThreadDispatcher>());
        _container.RegisterInstance(Stub.Of<Mobile.ViewModels.ValueSources.Orders.IOrderValuesFactory>());
    }

    /// <summary>
    /// The page's stop loss context holds the position's own stop loss (here a trailing one triggered on the opposite
    /// side); the editor opens with it.
    /// </summary>
    [Fact]
    public void The_stop_loss_editor_of_a_position_opens_with_its_trigger_method_and_trailing_stop()
    {
        var symbol = TestSymbols.Create(bid: 1.10000m, ask: 1.10020m, minStopLossDistance: 50m);
        var position = Stub.Of<IPosition>(("Symbol", symbol), ("TradeSide", TradeSide.Buy), ("EntryPrice", 1.10100m), ("Id", 20L));
        var context = new StopLossContext(new PriceCalculationService()) { IsTrailing = true, TriggerMethod = OrderTriggerMethod.Opposite };

        using var stopLoss = _container.Resolve<IModifyPositionStopLossViewModelFactory>()
            .Create(new SymbolContext(symbol), new Context<TradeSide>(TradeSide.Buy), new PositionContext(position), context);

        Assert.Equal(OrderTriggerMethod.Opposite, stopLoss.SelectedTriggerMethod.Value);
        Assert.True(stopLoss.IsTrailingStopLoss);
    }

    /// <summary>
    /// The editor's estimated distance (in pips) reads "Distance: ~ N" under the stop loss.
    /// </summary>
    [Fact]
    public void The_estimated_distance_shows_in_the_distance_template()
    {
        Assert.Equal("Distance: ~ 136", EstimatedToStringConverter.Instance.Convert(136m, MobileStrings.Distance_0));
    }
}
