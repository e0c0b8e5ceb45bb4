/*
 * A chart view model for a position that is still being drafted rather than already open. It feeds
 * the shared chart trade base class with the prototype and with stop-loss and LanmeTor objects
 * built from that prototype. It ignores long taps and always reports itself as selected.
 */
using Core.Container;
using Mobile.Domain.Protection;
using Mobile.Domain.Trading.Positions;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Market;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Trades.Positions.EntryPrice;
using Mobile.ViewModels.Chart.Trades.Positions.Protection;
using Mobile.ViewModels.Services.Navigation;
using System;

namespace Mobile.ViewModels.Chart.Trades.Positions;

[Export(InstanceKind.PerDependency, typeof(IChartNewPositionPrototypeViewModel))]
public class ChartNewPositionPrototypeViewModel
    : ChartTradeViewModelBase<IPositionEntryPriceViewModel, IPosition, IPositionProtection>,
        IChartNewPositionPrototypeViewModel
{
    /// <summary>
    /// Each factory is called once, here, with the same prototype that is passed to the base as the
    /// trade. The resulting protection objects therefore stay bound to this prototype for the life
    /// of the view model.
    /// </summary>
    public ChartNewPositionPrototypeViewModel(
        INavigationService navigationService,
        INewPositionPrototype positionPrototype,
        IPanelContext panelContext,
        Func<IPositionPrototype, IPositionPrototypeStopLoss> stopLossFactory,
        Func<IPositionPrototype, IPositionPrototypeLanmeTor> lanmeTorFactory,
        IPositionPrototypeEntryPriceViewModelFactory positionEntryPriceViewModelFactory,
        IChartPositionProtectionViewModelFactory chartPositionProtectionViewModelFactory,
        Func<IPosition, IPositionEntryPriceValidatableValueSource> positionEntryPriceValueSourceFactory)
        : base(
            navigationService,
            positionPrototype,
            panelContext,
            positionEntryPriceViewModelFactory,
            stopLossFactory(positionPrototype),
            lanmeTorFactory(positionPrototype),
            chartPositionProtectionViewModelFactory,
            positionEntryPriceValueSourceFactory)
    {
    }

    public override void HandleLongTap()
    {
        // no need to handle long tap
    }

    /// <summary>
    /// Returning a constant means the selection state this view model gives the base never changes,
    /// whatever the user taps.
    /// </summary>
    protected override bool CalculateIsSelected()
    {
        return true;
    }
}
