/*
 * Provides the click command for the chart colors menu row. A click records a ChartColorsStarted
 * analytic event, clears the selected sheet on the thread-safe chart context, and then pushes the
 * chart colors bottom sheet. The command is passed to AddTo with CompositeDisposable, so it is
 * released together with this view model.
 */
using Core.Container;
using Mobile.Domain.Analytic;
using Mobile.Domain.Analytic.Events.Chart.Colors;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Extensions;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.ColorSettings;

[Export]
public sealed class ChartOptionsSheetColorsViewModel: ViewModel, IChartOptionsSheetColorsViewModel
{
    public ChartOptionsSheetColorsViewModel(IThreadSafeChartContext threadSafeChartContext,
        INavigationService navigationService,
        IMobileRelayCommandFactory asyncMobileRelayCommandFactory, IAnalyticService analyticService)
    {
        ClickCommand = asyncMobileRelayCommandFactory.Create(
            () =>
            {
                analyticService.Track(new ChartColorsStarted());
                threadSafeChartContext.SelectedSheetContext.SetValue(null);
                navigationService.Push(typeof(IChartColorsBottomSheetViewModel));
            }).AddTo(CompositeDisposable);
    }

    public Core.Binding.Core.IMobileCommand ClickCommand { get; }
}
