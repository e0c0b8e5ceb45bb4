/*
 * Creates every bar series once in the constructor and exposes each one twice: writable through
 * the class and read-only through IUIThreadReadOnlyDataManager. Only IsHistoryLoaded and
 * ChartFramePeriod assert the UI thread; the series properties and the Raise methods do not. The
 * Raise methods only fire their events, so whoever calls them decides when listeners learn about
 * changes.
 */
using System;
using Core.Tools.Extensions;
using Core.Tools.Threading;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.DataSeries;
using Mobile.Domain.TestInstrumentation;

namespace Mobile.AlgoModel.DataManager;

/// <summary>
/// The UI-thread copy of the bars, filled by the main-thread synchronization service. The series
/// carry the same identities and names as the main-thread ones; the change events are raised by
/// the synchronization service once the series are in step.
/// </summary>
public sealed class UIThreadDataManager : MemoryTrackingObject, IUIThreadDataManager
{
    private ChartFramePeriod _chartFramePeriod;
    private bool _isHistoryLoaded;

    public UIThreadDataManager()
    {
        OpenTime = new TimeSeries(ThreadKind.UI);
        // Each series gets a fixed identity string and a separate display Name. Changing a string
        // would break the match with the main-thread series that the summary relies on.
        Open = new NumericDataSeries("OpenF2D7E41F-4DE3-4CFE-B6EC-74E8C7E6D5A5", ThreadKind.UI) { Name = "Open" };
        High = new NumericDataSeries("HighF609D765-8A08-43F3-81FE-0C6BD5FA95EF", ThreadKind.UI) { Name = "High" };
        Low = new NumericDataSeries("LowBC5961DF-2634-4040-BB9A-AD0067205984", ThreadKind.UI) { Name = "Low" };
        Close = new NumericDataSeries("CloseB65C52E1-F7C0-4E62-9C94-5BA8E8F0FCEF", ThreadKind.UI) { Name = "Close" };
        TickVolume = new NumericDataSeries("Tick VolumeE710B654-8E28-42ED-95B9-98B04388D934", ThreadKind.UI) { Name = "Tick Volume" };
        Ask = new NumericDataSeries("Ask5FF1CD15-1E0D-4714-9021-B37260989919", ThreadKind.UI) { Name = "Ask" };
        IsRealBid = new BooleanDataSeries("IsRealBid95F45B0A-AF1C-4E82-AD0A-BDF640064DD4", ThreadKind.UI) { Name = "IsRealBid" };
        IsRealAsk = new BooleanDataSeries("IsRealAsk0C48706E-790A-441F-8473-7CEC86FBD563", ThreadKind.UI) { Name = "IsRealAsk" };
    }

    public event Action IsHistoryLoadedChanged;
    public event Action BeforeHistoricalDataChanged;
    public event Action AllDataSeriesChanged;
    public event Action<SingleItemChangedEventArgs> SingleItemChanged;

    public TimeSeries OpenTime { get; }
    public NumericDataSeries Ask { get; }
    public NumericDataSeries Open { get; }
    public NumericDataSeries High { get; }
    public NumericDataSeries Low { get; }
    public NumericDataSeries Close { get; }
    public NumericDataSeries TickVolume { get; }
    public BooleanDataSeries IsRealBid { get; }
    public BooleanDataSeries IsRealAsk { get; }

    /// <summary>
    /// Callers that hold only the read-only interface get the series as IReadOnlyDataSeries, with
    /// no writing members through that view.
    /// </summary>
    IReadOnlyDataSeries<double> IUIThreadReadOnlyDataManager.Ask => Ask;
    IReadOnlyDataSeries<double> IUIThreadReadOnlyDataManager.Open => Open;
    IReadOnlyDataSeries<double> IUIThreadReadOnlyDataManager.High => High;
    IReadOnlyDataSeries<double> IUIThreadReadOnlyDataManager.Low => Low;
    IReadOnlyDataSeries<double> IUIThreadReadOnlyDataManager.Close => Close;
    IReadOnlyDataSeries<double> IUIThreadReadOnlyDataManager.TickVolume => TickVolume;
    IReadOnlyDataSeries<bool> IUIThreadReadOnlyDataManager.IsRealBid => IsRealBid;
    IReadOnlyDataSeries<bool> IUIThreadReadOnlyDataManager.IsRealAsk => IsRealAsk;

    /// <summary>
    /// The count comes from OpenTime alone, so it matches the other series only while they are all
    /// kept the same length.
    /// </summary>
    public int RecordCount => OpenTime.Count;

    /// <summary>
    /// IsHistoryLoadedChanged is raised on an actual change only.
    /// </summary>
    public bool IsHistoryLoaded
    {
        get
        {
            ThreadAssert.IsUI();
            return _isHistoryLoaded;
        }
        set
        {
            ThreadAssert.IsUI();
            // Setting true twice in a row raises the event only once.
            if (_isHistoryLoaded == value)
            {
                return;
            }

            _isHistoryLoaded = value;
            IsHistoryLoadedChanged.Raise();
        }
    }

    public ChartFramePeriod ChartFramePeriod
    {
        get
        {
            ThreadAssert.IsUI();
            return _chartFramePeriod;
        }
        // Unlike IsHistoryLoaded, a change of period raises no event.
        set
        {
            ThreadAssert.IsUI();
            _chartFramePeriod = value;
        }
    }

    /// <summary>
    /// None of the Raise methods check the thread or whether anything changed; they fire every time
    /// they are called.
    /// </summary>
    public void RaiseAllDataSeriesChanged()
    {
        AllDataSeriesChanged.Raise();
    }

    public void RaiseSingleItemChanged(SingleItemChangedEventArgs args)
    {
        SingleItemChanged.Raise(args);
    }

    public void RaiseBeforeHistoricalDataChanged()
    {
        BeforeHistoricalDataChanged.Raise();
    }
}
