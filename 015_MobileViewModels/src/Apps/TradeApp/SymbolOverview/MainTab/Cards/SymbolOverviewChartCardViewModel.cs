/*
 * Embedded chart card for the symbol overview, built on EmbeddedChartViewModel. It passes its
 * injected dependencies on to the base, fixing the scale mode to fit the price graph, showing
 * pending orders, and giving null as the third base argument. On top of the base it adds a date
 * range selector bound to the base's ThreadSafeChartContext. It also turns on symbol trading and
 * the positions and orders options unconditionally. Dispose releases the selector before the base.
 */
using Core.Container;
using Core.Tools.Tasks;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.Chart;
using Mobile.Domain.Chart.Settings;
using Mobile.Domain.Context;
using Mobile.ViewModels.Chart;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.EmbeddedChart;
using Mobile.ViewModels.Chart.FullScreenChart;
using Mobile.ViewModels.Chart.FullScreenChart.Sheet.ChartFrameDateRange;
using Mobile.ViewModels.Chart.Settings;
using Mobile.ViewModels.Chart.Settings.Period;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Commands.Navigation;
using Mobile.ViewModels.Services.Navigation;
using Mobile.ViewModels.Symbols.Info;

namespace Mobile.ViewModels.Apps.TradeApp.SymbolOverview.MainTab.Cards;

/// <summary>
/// Exported to the container under ISymbolOverviewChartCardViewModel with no instance kind given,
/// unlike the plugins card factory, which is exported as a singleton.
/// </summary>
[Export(typeof(ISymbolOverviewChartCardViewModel))]
public sealed class SymbolOverviewChartCardViewModel : EmbeddedChartViewModel, ISymbolOverviewChartCardViewModel
{
    /// <summary>
    /// Only dateRangeSelectorViewModelFactory and chartFrameDateRangeViewModelFactory are used here
    /// rather than forwarded to the base; everything else goes straight to the base constructor.
    /// </summary>
    public SymbolOverviewChartCardViewModel(
        IChartJsonContext chartJsonContext,
        ISymbolContext symbolContext,
        IChartViewModelFactory chartViewModelFactory,
        Func<IChartFramePeriodContext, IChartJsonContext, IShowFavoriteChartFramesDialogCommand> showFavoriteChartFramePeriodDialogCommandFactory,
        Func<IChartFramePeriodContext, IChartFramePeriodViewModel> timeFrameViewModelFactory,
        ITaskSchedulersProvider taskSchedulersProvider,
        INavigationCommandFactory navigationCommandFactory,
        INavigationService navigationService,
        IThreadSafeChartContextFactory threadSafeChartContextFactory,
        IChartSettingsPersistenceService chartSettingsPersistenceService,
        IFavoriteChartFramePeriodPersistenceService favoriteChartFramePeriodPersistenceService,
        IChartFrameDateRangeViewModelFactory chartFrameDateRangeViewModelFactory,
        Func<IThreadSafeChartContext, IChartFrameDateRangeViewModelFactory, IChartJsonContext, IDateRangeSelectorViewModel> dateRangeSelectorViewModelFactory,
        Func<IThreadSafeChartContext, IChartJsonContext, IThreadSafeChartContextPersistenceBehavior> threadSafeChartContextPersistenceBehaviorFactory,
        IMobileRelayCommandFactory mobileRelayCommandFactory,
        Func<IChartFramePeriodContext, IChartJsonContext, IPeriodSelectorTabbedViewModel> periodSelectorTabbedViewModelFactory,
        Func<IChartJsonContext, ISymbolContext, IPhoneFullScreenChartViewModel> phoneFullScreenChartViewModelFactory)
        : base(chartJsonContext, symbolContext, null, ScaleToFitMode.FitPriceGraph, PendingOrdersVisibilityMode.Visible, chartViewModelFactory, showFavoriteChartFramePeriodDialogCommandFactory, timeFrameViewModelFactory, taskSchedulersProvider, navigationCommandFactory, navigationService, threadSafeChartContextFactory,
            chartSettingsPersistenceService, favoriteChartFramePeriodPersistenceService, threadSafeChartContextPersistenceBehaviorFactory, mobileRelayCommandFactory, periodSelectorTabbedViewModelFactory, phoneFullScreenChartViewModelFactory)
    {
        // Runs after the base constructor, so ThreadSafeChartContext is the base's own context and
        // the selector works on the same chart state as the card.
        DateRangeSelector = dateRangeSelectorViewModelFactory.Invoke(ThreadSafeChartContext, chartFrameDateRangeViewModelFactory, chartJsonContext);
    }

    /// <summary>
    /// Constant true, so trading is offered for every symbol shown in this card, whatever the
    /// symbol.
    /// </summary>
    protected override bool IsSymbolTradeAvailable => true;

    /// <summary>
    /// Constant true, so the positions and orders options always appear on this card.
    /// </summary>
    protected override bool ShowPositionsAndOrdersOptions => true;

    public IDateRangeSelectorViewModel DateRangeSelector { get; }

    public override void Dispose()
    {
        // The selector is created in this class, so it is released here first; base.Dispose then
        // releases what the base owns.
        DateRangeSelector.Dispose();
        base.Dispose();
    }
}
