using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.Options
{
    public interface IChartGridOptionViewModel : IViewModel, INotifyPropertyChanged, IDisposable
    {
        string Name { get; }
    }
}
