/*
 * Declares creation of the three Small controllers: chart source, incoming indicator series and
 * outgoing indicator series.
 */
using Mobile.AlgoModel.MarketApi.IndicatorSeries;

namespace Mobile.AlgoModel.MarketApi;

public interface ISmallChartSourceControllerFactory
{
    ISmallChartSourceController CreateChartSourceController();

    ISmallIncomingIndicatorSeriesController CreateIncomingIndicatorSeriesController();

    ISmallOutgoingIndicatorSeriesController CreateOutgoingIndicatorSeriesController();
}
