/*
 * Exposes the two cloud halves named after the Senkou Span lines and the id of their indicator
 * instance.
 */
namespace Mobile.ViewModels.Chart.Panels.Indicators.Ichimoku
{
    public interface IIchimokuCloudsViewModel : IDisposable
    {
        IIchimokuCloudsHalfViewModel SenkouSpanAClouds { get; }
        IIchimokuCloudsHalfViewModel SenkouSpanBClouds { get; }
        string IndicatorInstanceId { get; }
    }
}
