/*
 * Creates the three controllers that work on market data, all sharing one message exchanger. Only
 * the outgoing indicator controller also receives the frame source. Each call returns a new
 * instance, so the caller owns it and must dispose of it.
 */
using Mobile.AlgoModel.Dispatchers;
using Mobile.AlgoModel.FrameSource;
using Mobile.AlgoModel.MarketApi.IndicatorSeries;

namespace Mobile.AlgoModel.MarketApi;

public class SmallChartSourceControllerFactory : ISmallChartSourceControllerFactory
{
    private readonly IMessageExchanger _messageExchanger;
    private readonly ISmallFrameSource _smallFrameSource;

    public SmallChartSourceControllerFactory(IMessageExchanger messageExchanger, ISmallFrameSource smallFrameSource)
    {
        _messageExchanger = messageExchanger;
        _smallFrameSource = smallFrameSource;
    }

    public ISmallChartSourceController CreateChartSourceController()
    {
        return new SmallChartSourceController(_messageExchanger);
    }

    public ISmallIncomingIndicatorSeriesController CreateIncomingIndicatorSeriesController()
    {
        return new SmallIncomingIndicatorSeriesController(_messageExchanger);
    }

    public ISmallOutgoingIndicatorSeriesController CreateOutgoingIndicatorSeriesController()
    {
        return new SmallOutgoingIndicatorSeriesController(_messageExchanger, _smallFrameSource);
    }
}
