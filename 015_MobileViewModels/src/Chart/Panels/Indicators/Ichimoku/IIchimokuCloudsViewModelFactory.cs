/*
 * Builds clouds for an instance id from its Senkou Span A and B line view models.
 */
using Core.Container;

namespace Mobile.ViewModels.Chart.Panels.Indicators.Ichimoku
{
    public interface IIchimokuCloudsViewModelFactory
    {
        IIchimokuCloudsViewModel Create(string id, IIndicatorLineViewModel senkouSpanALine, IIndicatorLineViewModel senkouSpanBLine);
    }
}
