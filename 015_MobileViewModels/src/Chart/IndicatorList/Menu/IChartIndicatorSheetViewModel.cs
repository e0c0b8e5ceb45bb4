using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.IndicatorList.Menu;

/// <summary>
/// Indicator sheet of the full-screen chart. Initialize is called once, after construction.
/// </summary>
public interface IChartIndicatorSheetViewModel : IViewModel, INotifyPropertyChanged, IDisposable
{
    void Initialize();
}
