/*
 * Declares a Small chart source for one symbol and time frame. Its bar count can be limited below
 * an original count and reset, and data series are looked up by identity or checked for
 * membership. It registers outgoing and incoming indicator series, handles history loads, live
 * updates, reloads and incoming indicator values at an index, and raises DataChanged with an
 * integer.
 */
using System;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.ChartSource;
using Mobile.Indicators.Internals;

namespace Mobile.AlgoModel.MarketApi;

public interface ISmallChartSource
{
    string SymbolName { get; }

    ChartFramePeriod TimeFrame { get; }

    int Count { get; }

    int OriginalCount { get; }

    bool IsLimitedCount { get; }

    int GetIndexByOpenTime(DateTime time, bool estimated);

    DataSeries GetDataSeriesByIdentity(string identity);

    bool ContainsDataSeries(DataSeries dataSeries);

    void RegisterOutgoingIndicatorSeries(IndicatorSeries.ISmallOutgoingIndicatorSeries indicatorSeries);

    void RegisterIncomingIndicatorSeries(string identity);

    void HandleHistoryLoad(IChartSourceData data);

    void HandleLiveUpdate(IChartSourceData data);

    void HandleReload(IChartSourceData data);

    void HandleIncomingIndicatorSeriesUpdate(string indicatorSeriesIdentity, int index, double[] values);

    void LimitCount(int limitedCount);
    void ResetLimitCount(int entranceCount);

    event Action<int> DataChanged;
}
