using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.Options
{
    public interface IChartIndicatorTitlesOptionViewModel : IViewModel, INotifyPropertyChanged, IDisposable
    {
        string Name { get; }
    }
}
