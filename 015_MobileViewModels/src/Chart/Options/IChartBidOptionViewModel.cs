using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.Options
{
    public interface IChartBidOptionViewModel : IViewModel, INotifyPropertyChanged, IDisposable
    {
        string Name { get; }
    }
}
