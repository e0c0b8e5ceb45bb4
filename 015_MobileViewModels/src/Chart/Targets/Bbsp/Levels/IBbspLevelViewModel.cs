/*
 * Declares a chart level view model: its price as a double, a title, the panel context, a
 * UI-thread colours view model and a tap command; it is disposable.
 */
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using Core.Binding.Core;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Colors;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.Targets.Bbsp.Levels;

public interface IBbspLevelViewModel : IViewModel, INotifyPropertyChanged, IDisposable
{
    IChartColorsForUIThreadViewModel ColorsViewModel { get; }
    double Price { get; }
    string Title { get; }
    IPanelContext PanelContext { get; }
    IMobileCommand TapCommand { get; }
}
