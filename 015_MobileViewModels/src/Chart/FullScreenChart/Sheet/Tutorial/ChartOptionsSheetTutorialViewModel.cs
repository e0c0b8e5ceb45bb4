using Core.Container;
using Mobile.Domain.Analytic;
using Mobile.Domain.Analytic.Events.Chart.Tutorial;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Extensions;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.Tutorial;

[Export]
public sealed class ChartOptionsSheetTutorialViewModel : ViewModel, IChartOptionsSheetTutorialViewModel
{
    public ChartOptionsSheetTutorialViewModel(IThreadSafeChartContext threadSafeChartContext,
        INavigationService navigationService,
        IMobileRelayCommandFactory mobileRelayCommandFactory, IAnalyticService analyticService)
    {
        // Same order as the colours entry: analytics event, close the options sheet, then push the
        // tutorial dialog. The command is disposed with this view model.
        ClickCommand = mobileRelayCommandFactory.Create(
            () =>
            {
                analyticService.Track(new ChartTutorialStarted(ChartTutorialStartedMethod.Manual));
                threadSafeChartContext.SelectedSheetContext.SetValue(null);
                navigationService.Push(typeof(IChartTutorialViewModel));
            }).AddTo(CompositeDisposable);
    }

    public Core.Binding.Core.IMobileCommand ClickCommand { get; }
}
