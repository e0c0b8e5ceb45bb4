using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.Targets.Bbsp.ChartSheets;

/// <summary>
/// Bottom sheet of the full-screen chart for the selected Bbsp target; the content view model type
/// tells the neutral sheet from the long/short one.
/// </summary>
public interface IBbspTargetChartSheetViewModel<TContentViewModel> : IViewModel, INotifyPropertyChanged, IDisposable
{
}
