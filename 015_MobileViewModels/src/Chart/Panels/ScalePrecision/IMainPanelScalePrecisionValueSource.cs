/*
 * Main-panel counterpart of the scale precision value source, which is likewise disposable.
 */
using Core.Container;
using Mobile.AlgoModel.Chart;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Chart.Context;
namespace Mobile.ViewModels.Chart.Panels.ScalePrecision
{
    public interface IMainPanelScalePrecisionValueSource : IScalePrecisionValueSource, IDisposable
    {
    }
}
