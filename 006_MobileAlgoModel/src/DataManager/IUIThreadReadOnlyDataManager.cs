/*
 * Declares the read-only UI-thread view of bar data: ask, OHLC and tick volume as double series,
 * real bid and ask flags as bool series, record count and history state, with events for history
 * loading and for changes to all series or one item.
 */
using System;
using Mobile.Domain.DataSeries;

namespace Mobile.AlgoModel.DataManager;

public interface IUIThreadReadOnlyDataManager : IDateTimeKeysContainer
{
    IReadOnlyDataSeries<double> Ask { get; }
    IReadOnlyDataSeries<double> Open { get; }
    IReadOnlyDataSeries<double> High { get; }
    IReadOnlyDataSeries<double> Low { get; }
    IReadOnlyDataSeries<double> Close { get; }
    IReadOnlyDataSeries<double> TickVolume { get; }
    IReadOnlyDataSeries<bool> IsRealBid { get; }
    IReadOnlyDataSeries<bool> IsRealAsk { get; }
    int RecordCount { get; }
    bool IsHistoryLoaded { get; }

    event Action IsHistoryLoadedChanged;
    event Action BeforeHistoricalDataChanged;

    event Action AllDataSeriesChanged;
    event Action<SingleItemChangedEventArgs> SingleItemChanged;
}
