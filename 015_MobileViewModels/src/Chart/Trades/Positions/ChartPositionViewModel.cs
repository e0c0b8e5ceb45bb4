/*
 * A chart view model for an already existing position. The base class receives stop-loss and
 * LanmeTor protection objects that protectionFactory creates for that position. A long tap opens
 * the tabbed screen for modifying the position.
 */
using System;
using Core.Container;
using Mobile.Domain.Protection;
using Mobile.Domain.Trading.Positions;
using Mobile.ViewModels.Apps.TradeApp.Positions.Modify;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Trades.Positions.EntryPrice;
using Mobile.ViewModels.Chart.Trades.Positions.Protection;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Chart.Trades.Positions;

[Export(InstanceKind.PerDependency, typeof(IChartPositionViewModel))]
public class ChartPositionViewModel : ChartTradeViewModelBase<IPositionEntryPriceViewModel, IPosition, IPositionProtection>, IChartPositionViewModel
{
    /// <summary>
    /// Unlike the prototype variant, the protections come from one protection factory keyed by the
    /// live position rather than from per-type delegates.
    /// </summary>
    public ChartPositionViewModel(
        INavigationService navigationService,
        IPosition position,
        IPanelContext panelContext,
        IPositionProtectionFactory protectionFactory,
        IPositionEntryPriceViewModelFactory positionEntryPriceViewModelFactory,
        IChartPositionProtectionViewModelFactory chartPositionProtectionViewModelFactory,
        Func<IPosition, IPositionEntryPriceValidatableValueSource> positionEntryPriceValueSourceFactory)
        : base(
            navigationService,
            position,
            panelContext,
            positionEntryPriceViewModelFactory,
            protectionFactory.CreateStopLossProtection(position),
            protectionFactory.CreateLanmeTorProtection(position),
            chartPositionProtectionViewModelFactory,
            positionEntryPriceValueSourceFactory)
    {
    }

    public override void HandleLongTap()
    {
        // The modify screen gets the position's Id and symbol name from Trade. The flag marks that
        // it was opened from the full-screen chart.
        var parameters = new ModifyPositionTabbedViewModelParameters
        {
            PositionId = Trade.Id,
            SymbolName = Trade.SymbolName,
            IsOpenedFromFullScreenChart = true,
        };

        // The screen is pushed by type, so the navigation service is expected to build the view
        // model and hand it these parameters.
        NavigationService.Push(typeof(ModifyPositionTabbedViewModel), parameters);
    }
}
