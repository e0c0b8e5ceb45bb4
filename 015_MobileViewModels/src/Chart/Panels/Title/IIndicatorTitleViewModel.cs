/*
 * Contract for an indicator's panel title: optional title text, its value view models and its
 * chart colours, with change notification and disposal.
 */
using Mobile.ViewModels.Chart.IndicatorList;
using Mobile.ViewModels.Chart.Panels.Indicators;
using System.Linq;
using Core.Tools.Extensions;
using Mobile.ViewModels.Chart.Context;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.Panels.Title;

public interface IIndicatorTitleViewModel : IPanelTitleViewModel, IViewModel, INotifyPropertyChanged, IDisposable
{
    Colors.IChartColorsForUIThreadViewModel ColorsViewModel { get; }
    string? Title { get; }
    IPanelValueViewModel[] Values { get; }
}
