using Core.Binding.Core;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.IndicatorList.AddIndicator;

public interface IIndicatorItemViewModelBase : IViewModel, INotifyPropertyChanged, IDisposable
{
    string Name { get; }
    IMobileCommand SelectCommand { get; }
}
