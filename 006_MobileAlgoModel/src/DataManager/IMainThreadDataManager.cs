/*
 * Declares the main-thread store of bar data: open, high, low, close, tick volume and ask series,
 * plus boolean series flagging real bid and ask values, alongside the inherited open-time series.
 * Live bars arrive one at a time in either bid/ask or OHLC form; history arrives as parallel
 * arrays in the same two forms. Events report history loading, changes before historical data
 * changes, changes to all series or to one item, and frame period changes.
 */
using System;
using Mobile.Domain.DataSeries;
using Mobile.Domain.TrendBars;

namespace Mobile.AlgoModel.DataManager;

public interface IMainThreadDataManager : IDateTimeKeysContainer
{
    NumericDataSeries Open { get; }
    NumericDataSeries High { get; }
    NumericDataSeries Low { get; }
    NumericDataSeries Close { get; }
    NumericDataSeries TickVolume { get; }
    NumericDataSeries Ask { get; }
    BooleanDataSeries IsRealBid { get; }
    BooleanDataSeries IsRealAsk { get; }

    int RecordCount { get; }
    bool IsHistoryLoaded { get; }

    NumericDataSeries GetSeriesByFullName(string name);

    event Action<IMainThreadDataManager> HistoryLoaded;
    event Action BeforeHistoricalDataChanged;
    event Action<IMainThreadDataManager> LiveTrendBarReceived;

    void ClearData();
    /// <summary>
    /// DateTimeKey is passed by read-only reference through in, so the struct is not copied for the
    /// call.
    /// </summary>
    void AddLiveTrendBarBidAsk(in DateTimeKey dateTime, double bid, bool isRealBid, double ask, bool isRealAsk);
    void AddLiveTrendBarOhlc(in DateTimeKey dateTime, double open, double high, double low, double close, long tickVolume);

    void InsertHistoricalBidAskTrendBars(
        DateTimeKey[] dateArray,
        double[] bidArray,
        bool[] bidRealArray,
        double[] askArray,
        bool[] askRealArray
    );

    void InsertHistoricalOhlcTrendBars(
        DateTimeKey[] dateArray,
        double[] openArray,
        double[] highArray,
        double[] lowArray,
        double[] closeArray,
        double[] tickVolumeArray
    );

    event Action AllDataSeriesChanged;
    event Action<SingleItemChangedEventArgs> SingleItemChanged;
    void RaiseHistoryLoaded();

    event Action IsHistoryLoadedChanged;
    event Action ChartFramePeriodChanged;
}
