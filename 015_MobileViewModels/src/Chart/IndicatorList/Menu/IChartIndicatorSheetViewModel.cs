using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;
using Core.Binding.Core;
using Mobile.ViewModels.Chart.IndicatorList.AddIndicator;
using Mobile.ViewModels.Instrumentation.Collections;

namespace Mobile.ViewModels.Chart.IndicatorList.Menu;

/// <summary>
/// Indicator sheet of the full-screen chart. Initialize is called once, after construction.
/// </summary>
public interface IChartIndicatorSheetViewModel : IViewModel, INotifyPropertyChanged, IDisposable
{
    UIThreadCollection<IChartRecentlyUsedIndicatorViewModel> RecentlyUsedIndicators { get; }
    IMobileCommand AddIndicatorCommand { get; }
    IMobileCommand ShowIndicatorsCommand { get; }

    void Initialize();
}
