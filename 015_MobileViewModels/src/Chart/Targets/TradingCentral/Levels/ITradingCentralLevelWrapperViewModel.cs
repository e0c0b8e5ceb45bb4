/*
 * Wraps one level view model with the chart colours and the panel context it is drawn in, so the
 * level can be rendered on that panel.
 */
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Colors;
using Mobile.ViewModels.Chart.Context;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.Targets.TradingCentral.Levels;

public interface ITradingCentralLevelWrapperViewModel : IViewModel, INotifyPropertyChanged, IDisposable
{
    IChartColorsForUIThreadViewModel ColorsViewModel { get; }
    IPanelContext PanelContext { get; }
    ITradingCentralLevelViewModel TradingCentralLevelViewModel { get; }
}
