/*
 * Container-exported factory for Ichimoku cloud view models. It passes the instance id and the two
 * Senkou span lines straight through, together with the shared half factory, so each half is
 * created the same way.
 */
using Core.Container;

namespace Mobile.ViewModels.Chart.Panels.Indicators.Ichimoku
{
    [Export(typeof(IIchimokuCloudsViewModelFactory))]
    public class IchimokuCloudsViewModelFactory : IIchimokuCloudsViewModelFactory
    {
        private readonly IIchimokuCloudsHalfViewModelFactory _ichimokuCloudsHalfViewModelFactory;

        public IchimokuCloudsViewModelFactory(IIchimokuCloudsHalfViewModelFactory ichimokuCloudsHalfViewModelFactory)
        {
            _ichimokuCloudsHalfViewModelFactory = ichimokuCloudsHalfViewModelFactory;
        }

        public IIchimokuCloudsViewModel Create(string id, IIndicatorLineViewModel senkouSpanALine, IIndicatorLineViewModel senkouSpanBLine)
        {
            // The id becomes IndicatorInstanceId unchanged.
            return new IchimokuCloudsViewModel(id, senkouSpanALine, senkouSpanBLine, _ichimokuCloudsHalfViewModelFactory);
        }
    }
}
