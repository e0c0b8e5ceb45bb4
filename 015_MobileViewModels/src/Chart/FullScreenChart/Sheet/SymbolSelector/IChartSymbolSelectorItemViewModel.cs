using Core.Binding.Core;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.SymbolSelector
{
    public interface IChartSymbolSelectorItemViewModel : IViewModel, INotifyPropertyChanged, IDisposable
    {
        string SymbolName { get; }
        bool IsSelected { get; }
        IMobileCommand ClickCommand { get; }
    }
}
