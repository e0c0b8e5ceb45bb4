/*
 * Exposes the chart's current plot type with change notification, and is disposable.
 */
using Core.Container;
using Core.Tools.Extensions;
using Mobile.ViewModels.Chart.FullScreenChart;
using System.ComponentModel;
using Mobile.Domain.Chart;

namespace Mobile.ViewModels.Chart.Panels;

public interface IPlotTypeViewModel : IDisposable
{
    ChartPlotType PlotType { get; }
    event PropertyChangedEventHandler? PropertyChanged;
}
