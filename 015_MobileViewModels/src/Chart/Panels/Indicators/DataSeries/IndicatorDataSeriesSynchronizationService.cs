/*
 * Keeps indicator data series on the main thread and the UI thread in step. Each main-thread
 * series is paired with the UI-thread series of the same LineType, and one single-series
 * synchronization service of double is created per pair. Construction and disposal are both
 * asserted to run on the main thread, and disposing the service disposes every pair at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Tools.Threading.Asserts;
using Mobile.AlgoModel.DataManager;
using Mobile.Domain.DataSeries;
using Core.Tools.Extensions;

namespace Mobile.ViewModels.Chart.Panels.Indicators.DataSeries
{
    public class IndicatorDataSeriesSynchronizationService : IIndicatorDataSeriesSynchronizationService
    {
        /// <summary>
        /// Holds one entry per main-thread series. This class owns the entries and disposes them
        /// together.
        /// </summary>
        private readonly List<ISingleDataSeriesSynchronizationService> _singleDataSeriesSynchronizationServiceCollection = new List<ISingleDataSeriesSynchronizationService>();

        public IndicatorDataSeriesSynchronizationService(IndicatorDataSeriesSynchronizationServiceParameters parameters, ISingleDataSeriesSynchronizationServiceFactory singleDataSeriesSynchronizationServiceFactory)
        {
            ThreadAssert.IsMain();
            
            var mainThreadDataSeriesCollection = parameters.MainThreadDataSeriesCollection;
            var uiThreadDataSeriesCollection = parameters.UIThreadDataSeriesCollection;

            foreach (var mainThreadDataSeries in mainThreadDataSeriesCollection)
            {
                // Single throws when there is no UI-thread series of that LineType, or more than
                // one. The UI array must therefore hold exactly one series per line type used on
                // the main side. UI series without a main-thread match are simply left unpaired.
                var uiThreadDataSeries = uiThreadDataSeriesCollection.Single(s => s.LineType == mainThreadDataSeries.LineType);
                
                // The main-thread series is passed first and the UI-thread series second.
                var synchronizationService = singleDataSeriesSynchronizationServiceFactory.Create<double>(mainThreadDataSeries, uiThreadDataSeries);
                
                _singleDataSeriesSynchronizationServiceCollection.Add(synchronizationService);
            }
        }

        public void Dispose()
        {
            ThreadAssert.IsMain();

            // Disposing each pair's service ends its synchronization. The list itself is not
            // cleared.
            _singleDataSeriesSynchronizationServiceCollection.DisposeAll();
        }
    }
}
