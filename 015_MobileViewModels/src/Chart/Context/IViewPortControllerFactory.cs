/*
 * Creates a view port controller for one chart context and its view port.
 */
using Mobile.ViewModels.Chart.Context.ViewPort;

namespace Mobile.ViewModels.Chart.Context
{
    public interface IViewPortControllerFactory
    {
        IViewPortController Create(IChartContext chartContext, IViewPort viewPort);
    }
}
