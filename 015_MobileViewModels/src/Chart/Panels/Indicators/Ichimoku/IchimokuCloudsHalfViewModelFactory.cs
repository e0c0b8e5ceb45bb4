/*
 * Creates a cloud half from two indicator lines. The first argument is passed as the top line and
 * the second as the low line, unchanged.
 */
using Core.Container;

namespace Mobile.ViewModels.Chart.Panels.Indicators.Ichimoku
{
    [Export(typeof(IIchimokuCloudsHalfViewModelFactory))]
    public class IchimokuCloudsHalfViewModelFactory : IIchimokuCloudsHalfViewModelFactory
    {
        public IIchimokuCloudsHalfViewModel Create(IIndicatorLineViewModel topLine, IIndicatorLineViewModel lowLine)
        {
            return new IchimokuCloudsHalfViewModel(topLine, lowLine);
        }
    }
}
