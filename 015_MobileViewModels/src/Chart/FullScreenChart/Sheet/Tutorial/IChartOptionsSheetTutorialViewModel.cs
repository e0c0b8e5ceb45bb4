using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.Tutorial;

/// <summary>
/// Tutorial entry of the chart options sheet: a click opens the chart tutorial.
/// </summary>
public interface IChartOptionsSheetTutorialViewModel : IViewModel, INotifyPropertyChanged, IDisposable
{
    Core.Binding.Core.IMobileCommand ClickCommand { get; }
}
