/*
 * Container-exported factory for indicator data series synchronization. It wraps the two arrays in
 * a parameters object and constructs the synchronization service with the injected single-series
 * factory, so callers supply only the arrays.
 */
using Core.Container;
using Mobile.AlgoModel.DataManager;
using Mobile.Domain.DataSeries;

namespace Mobile.ViewModels.Chart.Panels.Indicators.DataSeries
{
    [Export(typeof(IIndicatorDataSeriesSynchronizationServiceFactory))]
    public class IndicatorDataSeriesSynchronizationServiceFactory : IIndicatorDataSeriesSynchronizationServiceFactory
    {
        private readonly ISingleDataSeriesSynchronizationServiceFactory _singleDataSeriesSynchronizationServiceFactory;

        public IndicatorDataSeriesSynchronizationServiceFactory(ISingleDataSeriesSynchronizationServiceFactory singleDataSeriesSynchronizationServiceFactory)
        {
            _singleDataSeriesSynchronizationServiceFactory = singleDataSeriesSynchronizationServiceFactory;
        }

        public IIndicatorDataSeriesSynchronizationService Create(IndicatorDataSeries[] mainThreadDataSeries, IndicatorDataSeries[] uiThreadDataSeries)
        {
            // Pairing happens inside the service constructor. A LineType that has no unique
            // UI-thread match therefore surfaces as an exception from this Create call.
            return new IndicatorDataSeriesSynchronizationService(new IndicatorDataSeriesSynchronizationServiceParameters(mainThreadDataSeries, uiThreadDataSeries), _singleDataSeriesSynchronizationServiceFactory);
        }
    }
}
