/*
 * Holds the main-thread and UI-thread data series arrays for the synchronization service. It
 * stores the references as passed, with no copying or validation.
 */
using Mobile.Domain.DataSeries;

namespace Mobile.ViewModels.Chart.Panels.Indicators.DataSeries
{
    public class IndicatorDataSeriesSynchronizationServiceParameters
    {
        /// <summary>
        /// Array order does not matter, because the service pairs series by LineType rather than by
        /// index.
        /// </summary>
        public IndicatorDataSeriesSynchronizationServiceParameters(IndicatorDataSeries[] mainThreadDataSeriesCollection, IndicatorDataSeries[] uiThreadDataSeriesCollection)
        {
            MainThreadDataSeriesCollection = mainThreadDataSeriesCollection;
            UIThreadDataSeriesCollection = uiThreadDataSeriesCollection;
        }

        public IndicatorDataSeries[] MainThreadDataSeriesCollection { get; }
        public IndicatorDataSeries[] UIThreadDataSeriesCollection { get; }
    }
}
