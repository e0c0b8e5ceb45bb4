/*
 * Holds both halves of an Ichimoku cloud for one indicator instance. The same two Senkou span
 * lines go to the half factory twice, first in the order A then B and then swapped. Disposal of
 * both halves is forwarded together.
 */
namespace Mobile.ViewModels.Chart.Panels.Indicators.Ichimoku
{
    public class IchimokuCloudsViewModel : IIchimokuCloudsViewModel
    {
        public IchimokuCloudsViewModel(string indicatorInstanceId, IIndicatorLineViewModel senkouSpanALine, IIndicatorLineViewModel senkouSpanBLine, IIchimokuCloudsHalfViewModelFactory ichimokuCloudsHalfViewModelFactory)
        {
            IndicatorInstanceId = indicatorInstanceId;
            SenkouSpanAClouds = ichimokuCloudsHalfViewModelFactory.Create(senkouSpanALine, senkouSpanBLine);
            // Swapping the arguments means this half gets B as its top line and A as its low line.
            SenkouSpanBClouds = ichimokuCloudsHalfViewModelFactory.Create(senkouSpanBLine, senkouSpanALine);
        }

        public IIchimokuCloudsHalfViewModel SenkouSpanAClouds { get; }
        public IIchimokuCloudsHalfViewModel SenkouSpanBClouds { get; }

        public string IndicatorInstanceId { get; }

        public void Dispose()
        {
            SenkouSpanAClouds.Dispose();
            SenkouSpanBClouds.Dispose();
        }
    }
}
