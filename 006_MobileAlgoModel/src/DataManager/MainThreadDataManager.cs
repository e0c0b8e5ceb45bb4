/*
 * Keeps nine parallel per-bar series (open time, open/high/low/close, ask, tick volume and two
 * real-price flags) that must stay the same length and share one index per bar, and is meant to be
 * used from the main thread. Historical batches are prepended at index 0 with silent inserts, and
 * listeners are told only after all nine series have grown. Live bars and ticks are matched by
 * open time: an existing bar is updated in place, and a new one is inserted at the sorted position
 * found by binary search. BeforeHistoricalDataChanged fires before history is changed, and
 * AllDataSeriesChanged fires once afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Core.Tools.Performance;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.DataSeries;
using Mobile.Domain.TestInstrumentation;
using Mobile.Domain.TrendBars;


namespace Mobile.AlgoModel.DataManager
{
    public partial class MainThreadDataManager : MemoryTrackingObject, IMainThreadDataManager, IDateTimeKeysContainer
    {
        /// <summary>
        /// Used only when an indexer write fails in InsertOrUpdateBidAskTick, to log the series
        /// counts before the exception is rethrown.
        /// </summary>
        private static readonly ILogger _logger = LoggerFactory.GetClassLogger("MainThreadDataManager");
        private ChartFramePeriod _chartFramePeriod;
        /// <summary>
        /// Holds only the six numeric series so GetSeriesByFullName can search them; OpenTime and
        /// the two boolean series are never found by that lookup.
        /// </summary>
        private readonly List<NumericDataSeries> _numericSeriesList = new List<NumericDataSeries>();
        private bool _isHistoryLoaded;

        /// <summary>
        /// Each series gets a constructor identifier string plus a separate display Name, and
        /// GetSeriesByFullName matches on the Name.
        /// </summary>
        public MainThreadDataManager()
        {
            OpenTime = new TimeSeries();
            High = new NumericDataSeries("HighF609D765-8A08-43F3-81FE-0C6BD5FA95EF")
            {
                Name = "High"
            };

            Open = new NumericDataSeries("OpenF2D7E41F-4DE3-4CFE-B6EC-74E8C7E6D5A5")
            {
                Name = "Open"
            };

            Close = new NumericDataSeries("CloseB65C52E1-F7C0-4E62-9C94-5BA8E8F0FCEF")
            {
                Name = "Close"
            };

            Low = new NumericDataSeries("LowBC5961DF-2634-4040-BB9A-AD0067205984")
            {
                Name = "Low"
            };

            TickVolume = new NumericDataSeries("Tick VolumeE710B654-8E28-42ED-95B9-98B04388D934")
            {
                Name = "Tick Volume"
            };
            Ask = new NumericDataSeries("Ask5FF1CD15-1E0D-4714-9021-B37260989919")
            {
                Name = "Ask"
            };
            IsRealBid = new BooleanDataSeries("IsRealBid95F45B0A-AF1C-4E82-AD0A-BDF640064DD4")
            {
                Name = "IsRealBid"
            };
            IsRealAsk = new BooleanDataSeries("IsRealAsk0C48706E-790A-441F-8473-7CEC86FBD563")
            {
                Name = "IsRealAsk"
            };

            // The order here is the search order for FirstOrDefault; the six Names set above are
            // distinct, so each name matches exactly one series.
            _numericSeriesList.AddRange(new[] { High, Low, Close, Open, Ask, TickVolume });
        }

        public event Action<SingleItemChangedEventArgs> SingleItemChanged;
        public event Action<IMainThreadDataManager> LiveTrendBarReceived;
        public event Action<IMainThreadDataManager> HistoryLoaded;
        public event Action AllDataSeriesChanged;
        public event Action BeforeHistoricalDataChanged;
        public event Action IsHistoryLoadedChanged;
        public event Action ChartFramePeriodChanged;

        public TimeSeries OpenTime { get; }

        public NumericDataSeries Open { get; }

        public NumericDataSeries High { get; }

        public NumericDataSeries Low { get; }

        public NumericDataSeries Close { get; }

        public NumericDataSeries TickVolume { get; }

        public NumericDataSeries Ask { get; }

        public BooleanDataSeries IsRealBid { get; }

        public BooleanDataSeries IsRealAsk { get; }

        /// <summary>
        /// The count comes from OpenTime alone. This holds only because every insert and clear path
        /// below touches all nine series together.
        /// </summary>
        public int RecordCount => OpenTime.Count;

        public bool IsHistoryLoaded
        {
            get
            {
                ThreadAssert.IsMain();
                return _isHistoryLoaded;
            }
            // The setter raises IsHistoryLoadedChanged only on a real change. Being private, it is
            // flipped only by ClearData (to false) and RaiseHistoryLoaded (to true).
            private set
            {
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
                ThreadAssert.IsMain();
                return _chartFramePeriod;
            }
            set
            {
                ThreadAssert.IsMain();

                // While the stored period is null, any value, null included, is stored and the
                // event raised. An equal value returns early, so setting the same period twice
                // raises the event once.
                if (_chartFramePeriod != null && _chartFramePeriod.Equals(value))
                {
                    return;
                }

                _chartFramePeriod = value;
                ChartFramePeriodChanged.Raise();
            }
        }

        /// <summary>
        /// The history flag is reset first, so IsHistoryLoadedChanged fires before
        /// BeforeHistoricalDataChanged. All nine series are then emptied, and AllDataSeriesChanged
        /// fires once at the end.
        /// </summary>
        public void ClearData()
        {
            using (SystemTrace.Measure())
            {
                ThreadAssert.IsMain();

                IsHistoryLoaded = false;
                RaisePreviewHistoricalDataChanged();
                OpenTime.ClearData();
                IsRealBid.ClearData();
                IsRealAsk.ClearData();
                High.ClearData();
                Low.ClearData();
                Close.ClearData();
                Open.ClearData();
                Ask.ClearData();
                TickVolume.ClearData();

                AllDataSeriesChanged.Raise();
            }
        }

        /// <summary>
        /// Prepends a batch of OHLC bars at index 0. All arrays must match dateArray in length. The
        /// batch must be sorted and earlier than existing bars, or FindIndexToInsert's binary
        /// search on OpenTime will give wrong positions.
        /// </summary>
        public void InsertHistoricalOhlcTrendBars(DateTimeKey[] dateArray, double[] openArray, double[] highArray, double[] lowArray,
            double[] closeArray, double[] tickVolumeArray)
        {
            using (SystemTrace.Measure())
            {
                // An empty batch leaves the data alone and raises no event, not even
                // BeforeHistoricalDataChanged.
                if (dateArray.Length == 0)
                {
                    return;
                }

                RaisePreviewHistoricalDataChanged();

                using (SystemTrace.Measure("Insert"))
                {
                    // The batch size is reused to fill the series that OHLC bars do not carry: Ask
                    // gets NaN, IsRealBid gets true and IsRealAsk gets false for every bar. For
                    // example, 3 bars give Ask [NaN, NaN, NaN].
                    var inserted = dateArray.Length;
                    // Inserts are silent so that no listener runs while some series are already
                    // longer than others. Notifications come only after all nine have grown by the
                    // same count.
                    OpenTime.SilentInsertRange(0, dateArray);
                    High.SilentInsertRange(0, highArray);
                    Low.SilentInsertRange(0, lowArray);
                    Open.SilentInsertRange(0, openArray);
                    Close.SilentInsertRange(0, closeArray);
                    Ask.SilentInsertRange(0, Enumerable.Repeat(double.NaN, inserted));
                    IsRealBid.SilentInsertRange(0, Enumerable.Repeat(true, inserted).ToArray());
                    IsRealAsk.SilentInsertRange(0, Enumerable.Repeat(false, inserted).ToArray());
                    TickVolume.SilentInsertRange(0, tickVolumeArray);
                }

                using (SystemTrace.Measure("RaiseAllValuesChanged"))
                {
                    High.RaiseAllValuesChanged();
                    Low.RaiseAllValuesChanged();
                    Close.RaiseAllValuesChanged();
                    Open.RaiseAllValuesChanged();
                    Ask.RaiseAllValuesChanged();
                    TickVolume.RaiseAllValuesChanged();
                    OpenTime.RaiseAllValuesChanged();
                    IsRealAsk.RaiseAllValuesChanged();
                    IsRealBid.RaiseAllValuesChanged();
                }

                using (SystemTrace.Measure("AllDataSeriesChanged"))
                {
                    AllDataSeriesChanged.Raise();
                }
            }
        }

        /// <summary>
        /// Prepends bid/ask history. The bid array is copied into all four OHLC series, so each bar
        /// is flat, and every bar gets a tick volume of 1. For example, 3 entries give TickVolume
        /// [1, 1, 1]. Unlike the OHLC variant, there is no early return for an empty batch.
        /// </summary>
        public void InsertHistoricalBidAskTrendBars(DateTimeKey[] dateArray, double[] bidArray, bool[] bidRealArray, 
            double[] askArray, bool[] askRealArray)
        {
            using (SystemTrace.Measure())
            {
                RaisePreviewHistoricalDataChanged();

                using (SystemTrace.Measure("Insert"))
                {
                    OpenTime.SilentInsertRange(0, dateArray);
                    High.SilentInsertRange(0, bidArray);
                    Low.SilentInsertRange(0, bidArray);
                    Open.SilentInsertRange(0, bidArray);
                    Close.SilentInsertRange(0, bidArray);
                    Ask.SilentInsertRange(0, askArray);
                    IsRealBid.SilentInsertRange(0, bidRealArray);
                    IsRealAsk.SilentInsertRange(0, askRealArray);
                    TickVolume.SilentInsertRange(0, Enumerable.Repeat(1D, dateArray.Length).ToArray());
                }

                using (SystemTrace.Measure("RaiseAllValuesChanged"))
                {
                    High.RaiseAllValuesChanged();
                    Low.RaiseAllValuesChanged();
                    Close.RaiseAllValuesChanged();
                    Open.RaiseAllValuesChanged();
                    Ask.RaiseAllValuesChanged();
                    TickVolume.RaiseAllValuesChanged();
                    OpenTime.RaiseAllValuesChanged();
                    IsRealAsk.RaiseAllValuesChanged();
                    IsRealBid.RaiseAllValuesChanged();
                }

                using (SystemTrace.Measure("AllDataSeriesChanged"))
                {
                    AllDataSeriesChanged.Raise();
                }
            }
        }

        /// <summary>
        /// The flag is set before HistoryLoaded is raised, so handlers of that event already read
        /// IsHistoryLoaded as true.
        /// </summary>
        public void RaiseHistoryLoaded()
        {
            using (SystemTrace.Measure())
            {
                IsHistoryLoaded = true;
                HistoryLoaded.Raise(this);
            }
        }

        /// <summary>
        /// Explicit interface members forward to the class's own AddLiveTrendBarBidAsk and
        /// AddLiveTrendBarOhlc.
        /// </summary>
        void IMainThreadDataManager.AddLiveTrendBarBidAsk(in DateTimeKey dateTime, double bid, bool isRealBid, double ask, bool isRealAsk)
        {
            AddLiveTrendBarBidAsk(dateTime, bid, isRealBid, ask, isRealAsk);
        }

        void IMainThreadDataManager.AddLiveTrendBarOhlc(in DateTimeKey dateTime, double open, double high, double low, double close, long tickVolume)
        {
            AddLiveTrendBarOhlc(dateTime, open, high, low, close, tickVolume);
        }

        /// <summary>
        /// Returns null when nothing matches. The search compares the display Name, such as "Tick
        /// Volume", not the identifier string given to the constructor.
        /// </summary>
        public NumericDataSeries GetSeriesByFullName(string name)
        {
            return _numericSeriesList.FirstOrDefault(series => series.Name == name);
        }

        /// <summary>
        /// Builds one bar from a single tick, with open, high, low and close all equal to the bid
        /// and a tick volume of 1. Each value goes through InsertOrAddItem, so all nine series stay
        /// aligned at the same index.
        /// </summary>
        private void InsertBidAskTick(int indexToInsert, DateTimeKey dateTime, double bid, bool isRealBid, double ask, bool isRealAsk)
        {
            using (SystemTrace.Measure())
            {
                InsertOrAddItem(OpenTime, indexToInsert, dateTime);
                InsertOrAddItem(High, indexToInsert, bid);
                InsertOrAddItem(Low, indexToInsert, bid);
                InsertOrAddItem(Open, indexToInsert, bid);
                InsertOrAddItem(Close, indexToInsert, bid);
                InsertOrAddItem(Ask, indexToInsert, ask);
                InsertOrAddItem(IsRealBid, indexToInsert, isRealBid);
                InsertOrAddItem(IsRealAsk, indexToInsert, isRealAsk);
                InsertOrAddItem(TickVolume, indexToInsert, 1);
            }
        }

        /// <summary>
        /// Merges one tick by its open time. If the time already exists, all four prices are
        /// overwritten with the bid, and ask and both flags are replaced, while TickVolume is left
        /// unchanged. Otherwise insertAction runs at the sorted position. The returned args tell
        /// the caller whether the bar was updated or inserted, and at which index.
        /// </summary>
        private SingleItemChangedEventArgs InsertOrUpdateBidAskTick(in DateTimeKey dateTime, double bid, bool isBidReal, double ask, bool isAskReal,
            Action<int, DateTimeKey, double, bool, double, bool> insertAction)
        {
            using (SystemTrace.Measure())
            {
                var index = OpenTime.IndexOf(dateTime);
                if (index > -1)
                {
                    try
                    {
                        High[index] = bid;
                        Open[index] = bid;
                        Close[index] = bid;
                        Low[index] = bid;
                        Ask[index] = ask;
                        IsRealBid[index] = isBidReal;
                        IsRealAsk[index] = isAskReal;

                        return new SingleItemChangedEventArgs(SingleItemChangedEventArgsAction.Updating, index);
                    }
                    catch (Exception)
                    {
                        // Logs the lengths of the series that can differ when the indexer fails,
                        // plus the chart period. The bare throw then rethrows the original
                        // exception with its stack.
                        _logger.Info("Exception in InsertOrUpdateBidAskTick. Aks.Count={0}, OpenTime.Count={1}, IsRealBid.Count={2}, IsRealAsk.Count={3}\nTimeFrame={4}", Ask.Count, OpenTime.Count, IsRealBid.Count, IsRealAsk.Count, ChartFramePeriod);
                        throw;
                    }
                }

                var indexToInsert = FindIndexToInsert(OpenTime, dateTime);
                insertAction(indexToInsert, dateTime, bid, isBidReal, ask, isAskReal);
                return new SingleItemChangedEventArgs(SingleItemChangedEventArgsAction.Inserting, indexToInsert);
            }
        }

        private void InsertTrendBar(int indexToInsert, DateTimeKey dateTime, double open, double high, double low, double close, double tickVolume)
        {
            using (SystemTrace.Measure())
            {
                InsertOrAddItem(OpenTime, indexToInsert, dateTime);
                InsertOrAddItem(High, indexToInsert, high);
                InsertOrAddItem(Low, indexToInsert, low);
                InsertOrAddItem(Open, indexToInsert, open);
                InsertOrAddItem(Close, indexToInsert, close);
                InsertOrAddItem(Ask, indexToInsert, double.NaN);
                InsertOrAddItem(IsRealBid, indexToInsert, true);
                InsertOrAddItem(IsRealAsk, indexToInsert, false);
                InsertOrAddItem(TickVolume, indexToInsert, tickVolume);
            }
        }

        /// <summary>
        /// When the index is beyond Count, the value is appended rather than inserted. When the
        /// index equals Count, Insert places it at the end. For example, with Count 5, index 5
        /// inserts at position 5, and index 7 appends at position 5.
        /// </summary>
        private static void InsertOrAddItem<T>(WritableDataSeries<T> collection, int indexToInsert, T value)
            where T : struct, IEquatable<T>
        {
            if (collection.Count < indexToInsert)
            {
                collection.AddRange(new T[] { value });
                return;
            }

            collection.Insert(indexToInsert, value);
        }

        /// <summary>
        /// Fires BeforeHistoricalDataChanged inside a trace scope. Every history change and
        /// ClearData calls this before touching any series.
        /// </summary>
        private void RaisePreviewHistoricalDataChanged()
        {
            using (SystemTrace.Measure())
            {
                BeforeHistoricalDataChanged.Raise();
            }
        }

        /// <summary>
        /// Same lookup as the bid/ask path, but OHLC updates go through UpdateExistingLiveBarData,
        /// which can ignore the incoming values.
        /// </summary>
        private SingleItemChangedEventArgs InsertOrUpdateTrendBar(in DateTimeKey dateTime, double open, double high, double low, double close, double tickVolume,
            Action<int, DateTimeKey, double, double, double, double, double> insertAction)
        {
            using (SystemTrace.Measure())
            {
                var index = OpenTime.IndexOf(dateTime);
                //bar updated or appended
                return index > -1 ?
                    UpdateExistingLiveBarData(open, high, low, close, tickVolume, index) :
                    InsertNewLiveBarData(dateTime, open, high, low, close, tickVolume, insertAction);
            }
        }

        private SingleItemChangedEventArgs InsertNewLiveBarData(DateTimeKey dateTime, double open, double high, double low, double close, double tickVolume,
            Action<int, DateTimeKey, double, double, double, double, double> insertAction)
        {
            // The returned index is handed to insertAction and echoed back to the caller in the
            // Inserting args.
            var indexToInsert = FindIndexToInsert(OpenTime, dateTime);
            insertAction(indexToInsert, dateTime, open, high, low, close, tickVolume);
            return new SingleItemChangedEventArgs(SingleItemChangedEventArgsAction.Inserting, indexToInsert);
        }

        private SingleItemChangedEventArgs UpdateExistingLiveBarData(double open, double high, double low, double close, double tickVolume, int index)
        {
            // Values are applied only when the incoming tick volume is strictly greater than the
            // stored one. With 10 stored, an update carrying 10 or 8 changes nothing, yet the
            // method still reports Updating for that index.
            if (tickVolume > TickVolume[index])
            {
                High[index] = high;
                Open[index] = open;
                Close[index] = close;
                Low[index] = low;
                // Matches the flags InsertTrendBar sets, marking the bar as bid-based with no real
                // ask. Ask is left as it was.
                IsRealBid[index] = true;
                IsRealAsk[index] = false;
                TickVolume[index] = tickVolume;
            }

            return new SingleItemChangedEventArgs(SingleItemChangedEventArgsAction.Updating, index);
        }

        /// <summary>
        /// As the ~ step shows, a miss comes back as the complement of the first larger element's
        /// index. For example, with times [10, 20, 30] and key 25, the search returns ~2 (-3),
        /// which turns into 2. A key later than all times turns into Count.
        /// </summary>
        private static int FindIndexToInsert(TimeSeries openTime, in DateTimeKey dateTime)
        {
            var indexToInsert = openTime.BinarySearch(dateTime);
            if (indexToInsert < 0)
            {
                indexToInsert = ~indexToInsert;
            }

            return indexToInsert;
        }
    }
}
