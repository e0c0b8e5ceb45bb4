/*
 * Creates a per-dependency Argb value source for one bar component of a chart context.
 */
using Core.Container;
using Mobile.Domain.Chart;
using Mobile.ViewModels.Chart.Colors;
using Core.Tools.System;
using Mobile.ViewModels.Chart.Context;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Chart.Panels.Title.CurrentBar
{
    public interface IMarketSnapshotColorUIThreadValueSourceFactory
    {
        IValueSourcePerDependency<Argb> Create(BarComponent barComponent, IChartContext chartContext);
    }
}
