/*
 * Chart view model that exposes its context, its panel collection and its UI-thread colors. It
 * also has an initialized flag and an invalid-data error flag, notifies changes and is disposable.
 */
using System;
using System.ComponentModel;
using Core.Tools.NotifyPropertyChanged;
using Mobile.ViewModels.Chart.Colors;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Panels;

namespace Mobile.ViewModels.Chart;

public interface IChartViewModel : IViewModel, INotifyPropertyChanged, IDisposable
{
    IChartContext ChartContext { get; }
    IPanelsCollectionViewModel PanelsCollectionViewModel { get; }
    bool Initialized { get; }
    IChartColorsForUIThreadViewModel ColorsViewModel { get; }
    bool HasInvalidDataError { get; }
}
