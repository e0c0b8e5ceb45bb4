/*
 * Provides the click command for a chart options menu row. A click records a ChartSettingsStarted
 * analytic event, clears the selected sheet on the thread-safe chart context, and then pushes the
 * chart settings bottom sheet. IsEnabled mirrors the build configuration's ShowTestTools flag.
 */
using Core.Container;
using Core.Tools.Application.Configuration;
using Mobile.Domain.Analytic;
using Mobile.Domain.Analytic.Events.Chart.Settings;
using Mobile.Domain.Application.Configuration;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Extensions;
using Mobile.ViewModels.Commands;
using Mobile.ViewModels.Services.Navigation;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.ChartSettings;

[Export]
public sealed class ChartOptionsSheetSettingsViewModel: ViewModel, IChartOptionsSheetSettingsViewModel
{
    private readonly IBuildConfiguration _buildConfiguration;

    public ChartOptionsSheetSettingsViewModel(IThreadSafeChartContext threadSafeChartContext,
        INavigationService navigationService,
        IMobileRelayCommandFactory asyncMobileRelayCommandFactory, IAnalyticService analyticService,
        IBuildConfiguration buildConfiguration)
    {
        _buildConfiguration = buildConfiguration;
        // The command is passed to AddTo with CompositeDisposable, which ties its disposal to this
        // view model's own disposal.
        ClickCommand = asyncMobileRelayCommandFactory.Create(
            () =>
            {
                analyticService.Track(new ChartSettingsStarted());
                // SelectedSheetContext is set to null before the push, so no sheet is still marked
                // as selected when the settings sheet opens.
                threadSafeChartContext.SelectedSheetContext.SetValue(null);
                navigationService.Push(typeof(IChartSettingsBottomSheetViewModel));
            }).AddTo(CompositeDisposable);
    }

    public bool IsEnabled => _buildConfiguration.ShowTestTools;
    public Core.Binding.Core.IMobileCommand ClickCommand { get; }
}
