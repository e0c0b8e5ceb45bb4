/*
 * Builds one cloud half from the line drawn on top and the line below it.
 */
using Core.Container;

namespace Mobile.ViewModels.Chart.Panels.Indicators.Ichimoku
{
    public interface IIchimokuCloudsHalfViewModelFactory
    {
        IIchimokuCloudsHalfViewModel Create(IIndicatorLineViewModel topLine, IIndicatorLineViewModel lowLine);
    }
}
