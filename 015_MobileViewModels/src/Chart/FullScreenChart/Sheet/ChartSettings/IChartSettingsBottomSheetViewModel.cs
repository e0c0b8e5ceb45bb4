/*
 * A chart-settings bottom sheet with an analytic id and a command that shows the tutorial.
 */
using Core.Binding.Core;
using Core.Tools.NotifyPropertyChanged;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Services.Analytic;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.ChartSettings;

public interface IChartSettingsBottomSheetViewModel : IBottomSheetViewModel, IAnalyticIdProvider
{
    IMobileCommand ShowTutorialCommand { get; }
}
