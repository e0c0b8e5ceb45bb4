/*
 * Contract for one selectable colour parameter row. It holds its parameter and title, the
 * colour-and-opacity editor, a selection flag and a tap command. A Tapped event hands the row
 * itself to listeners.
 */
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Commands;
using System;
using Core.Binding.Core;
using Mobile.Domain.Chart;
using Mobile.ViewModels.Chart.Settings.Parameters;
using Core.Tools.NotifyPropertyChanged;
using System.ComponentModel;

namespace Mobile.ViewModels.Chart.FullScreenChart.Sheet.ColorSettings;

public interface IChartColorsParameterViewModel : IViewModel, INotifyPropertyChanged, IDisposable
{
    ChartColorParameter ChartColorParameter { get; }
    IColorAndOpacityRowParameterViewModel ColorAndOpacityRowParameterViewModel { get; }
    string Title { get; }
    IMobileCommand TapCommand { get; }
    bool IsSelected { get; set; }
    event Action<IChartColorsParameterViewModel>? Tapped;
}
