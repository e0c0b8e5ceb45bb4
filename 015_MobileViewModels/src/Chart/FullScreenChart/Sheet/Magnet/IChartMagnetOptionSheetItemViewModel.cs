using Core.Binding.Core;
using Core.Tools.NotifyPropertyChanged;
using Mobile.Domain.Drawings.Magnet;
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.Magnet
{
    public interface IChartMagnetOptionSheetItemViewModel : IViewModel, INotifyPropertyChanged, IDisposable
    {
        MagnetType CurrentMagnetType { get; }
        IMobileCommand ClickCommand { get; }
    }
}
