/*
 * Marks the scale precision value source for indicator panels. It adds only IDisposable to
 * IScalePrecisionValueSource, so whoever holds it disposes it.
 */
using Core.Container;
using Mobile.AlgoModel.Chart;
using Mobile.AlgoModel.Metadata;
using Mobile.AlgoModel.Indicators.Settings;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Chart.Context;
using Mobile.ViewModels.Chart.Panels.Indicators;
using System.Linq;

namespace Mobile.ViewModels.Chart.Panels.ScalePrecision
{
    public interface IIndicatorPanelScalePrecisionValueSource : IScalePrecisionValueSource, IDisposable
    {
    }
}
