/*
 * Builds a synchronization service from an indicator's main-thread series and its UI-thread
 * series, passed as separate arrays.
 */
using Core.Container;
using Mobile.AlgoModel.DataManager;
using Mobile.Domain.DataSeries;

namespace Mobile.ViewModels.Chart.Panels.Indicators.DataSeries
{
    public interface IIndicatorDataSeriesSynchronizationServiceFactory
    {
        IIndicatorDataSeriesSynchronizationService Create(IndicatorDataSeries[] mainThreadDataSeries, IndicatorDataSeries[] uiThreadDataSeries);
    }
}
