/*
 * Declares a slimmer data manager for spark charts: it exposes only close prices and a record
 * count, takes live bars in OHLC form and history as date and close arrays, and raises Bar and
 * HistoryLoaded.
 */
using System;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.DataSeries;
using Mobile.Domain.TrendBars;

namespace Mobile.AlgoModel.DataManager;

public interface IMainThreadDataManagerForSparkChart
{
    ChartFramePeriod ChartFramePeriod { get; set; }
    NumericDataSeries Close { get; }
    int RecordCount { get; }
    bool IsHistoryLoaded { get; }

    event Action Bar;
    event Action<IMainThreadDataManagerForSparkChart> HistoryLoaded;

    void ClearData();
    void AddLiveTrendBarOhlc(in DateTimeKey dateTime, double open, double high, double low, double close, long tickVolume);

    void InsertHistoricalOhlcTrendBars(
        DateTimeKey[] dateArray,
        double[] closeArray);

    void RaiseHistoryLoaded();
}
