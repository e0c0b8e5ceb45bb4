using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.ColorSettings;

public interface IChartOptionsSheetColorsViewModel : IViewModel, INotifyPropertyChanged, IDisposable
{
    Core.Binding.Core.IMobileCommand ClickCommand { get; }
}
