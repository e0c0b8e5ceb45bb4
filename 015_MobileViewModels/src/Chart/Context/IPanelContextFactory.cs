/*
 * Creates a panel context from a chart context and the scale precision value source that panel
 * uses.
 */
using Core.Container;
using Core.Tools.Guid;
using Mobile.ViewModels.Chart.Panels;
using Mobile.ViewModels.Chart.Panels.ScalePrecision;
using Mobile.ViewModels.Chart.Services;

namespace Mobile.ViewModels.Chart.Context
{
    public interface IPanelContextFactory
    {
        IPanelContext Create(IChartContext chartContext, IScalePrecisionValueSource scalePrecisionValueSource);
    }
}
