using System;
using Core.Tools.System;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.Panels.Title.CurrentBar
{
    public interface IMarketSnapshotValueUIThreadViewModel : IViewModel, INotifyPropertyChanged, IDisposable
    {
        Argb Argb { get; }
        string DisplayValue { get; }
        bool IsVisible { get; }
    }
}
