/*
 * Declares a disposable main-thread chart data source that reports loading status, loads a symbol
 * at a frame period, fetches further history, tells whether more remains, and exposes an optional
 * error with an ErrorHandled event.
 */
using System;
using System.Threading.Tasks;
using Mobile.AlgoModel.DataManager;
using Mobile.Domain.Chart.ChartSource;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.Repositories;


namespace Mobile.AlgoModel.Chart;

public interface IMainThreadChartDataSource : IDisposable, ILoadingStatusProvider
{
    IMainThreadDataManager DataManager { get; }
    bool HasMoreHistory { get; }
    ChartSourceErrorType? Error { get; }

    Task Load(string symbolName, ChartFramePeriod chartFramePeriod);
    void LoadHistoryAsync();

    event Action ErrorHandled;
}
