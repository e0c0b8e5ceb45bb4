/*
 * Declares the writable UI-thread data manager: it widens the read-only view's series to writable
 * numeric and boolean series, lets the history-loaded flag be set, and lets its owner raise the
 * change events.
 */
using Mobile.Domain.DataSeries;

namespace Mobile.AlgoModel.DataManager;

public interface IUIThreadDataManager : IUIThreadReadOnlyDataManager, IDateTimeKeysContainer
{
    public new TimeSeries OpenTime { get; }

    NumericDataSeries Ask { get; }
    NumericDataSeries Open { get; }
    NumericDataSeries High { get; }
    NumericDataSeries Low { get; }
    NumericDataSeries Close { get; }
    NumericDataSeries TickVolume { get; }
    BooleanDataSeries IsRealBid { get; }
    BooleanDataSeries IsRealAsk { get; }

    new bool IsHistoryLoaded { set; }

    void RaiseAllDataSeriesChanged();
    void RaiseSingleItemChanged(SingleItemChangedEventArgs args);
    void RaiseBeforeHistoricalDataChanged();
}
