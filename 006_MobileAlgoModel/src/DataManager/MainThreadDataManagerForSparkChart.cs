/*
 * Holds two index-aligned main-thread series, bar open times and close prices, for a spark chart.
 * InsertHistoricalOhlcTrendBars prepends historical bars as one block. RaiseHistoryLoaded then
 * sets the loaded flag and notifies HistoryLoaded subscribers. For single bars,
 * InsertOrUpdateTrendBar either overwrites the close of a bar whose open time already exists or
 * inserts a new bar at its sorted position, writing both series at the same index. ClearData
 * empties both series and resets the loaded flag.
 */
using System;
using System.Linq;
using Core.Tools.Application.Instrumentation.Log;
using Core.Tools.Extensions;
using Core.Tools.Threading;
using Core.Tools.Threading.Asserts;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.DataSeries;
using Mobile.Domain.TestInstrumentation;
using Mobile.Domain.TrendBars;

namespace Mobile.AlgoModel.DataManager
{
	public sealed partial class MainThreadDataManagerForSparkChart : MemoryTrackingObject, IMainThreadDataManagerForSparkChart
	{
		private static readonly ILogger _logger = LoggerFactory.GetClassLogger("MainThreadDataManagerForSparkChart");

		private ChartFramePeriod _chartFramePeriod;
		private bool             _isHistoryLoaded;

		public TimeSeries OpenTime { get; }

		public MainThreadDataManagerForSparkChart()
		{
			OpenTime = new TimeSeries(ThreadKind.Main);
			Close    = new NumericDataSeries("CloseB65C52E1-F7C0-4E62-9C94-5BA8E8F0FCEF", ThreadKind.Main) { Name = "Close" };
		}

		public event Action Bar;

		void IMainThreadDataManagerForSparkChart.AddLiveTrendBarOhlc(in DateTimeKey dateTime, double open, double high, double low, double close, long tickVolume)
		{
			AddLiveTrendBarOhlc(in dateTime, open, high, low, close, tickVolume);
		}

		public event Action<IMainThreadDataManagerForSparkChart> HistoryLoaded;

		public NumericDataSeries Close { get; }

		/// <summary>
		/// The count comes from OpenTime alone, which is correct only while Close is kept the same
		/// length.
		/// </summary>
		public int RecordCount => OpenTime.Count;

		public bool IsHistoryLoaded
		{
			get
			{
				ThreadAssert.IsMain();

				return _isHistoryLoaded;
			}
			private set => _isHistoryLoaded = value;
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

				// An equal period is ignored. The null check lets the first assignment through
				// without calling Equals on a null field.
				if (_chartFramePeriod != null && _chartFramePeriod.Equals(value)) // Compare Period not Interval
				{
					return;
				}

				_chartFramePeriod = value;
			}
		}

		public void ClearData()
		{
			ThreadAssert.IsMain();

			IsHistoryLoaded = false;

			OpenTime.ClearData();
			Close.ClearData();
		}

		public void InsertHistoricalOhlcTrendBars(DateTimeKey[] dateArray, double[] closeArray)
		{
			// Empty history returns before validation, so no AllValuesChanged events are raised.
			if (dateArray.Length == 0)
			{
				return;
			}

			// Overlap is only logged, not rejected, so duplicate open times are still inserted
			// below.
			ValidateNewDataDoesNotContainsAlreadyPresentedData(dateArray, OpenTime);

			// Inserting at index 0 places history ahead of the existing bars. With 3 bars held and
			// 5 historical ones, the result has 8 bars, and the new ones sit at 0 to 4. The silent
			// inserts hold back notification until both series have grown.
			OpenTime.SilentInsertRange(0, dateArray);
			Close.SilentInsertRange(0, closeArray);

			Close.RaiseAllValuesChanged();
			OpenTime.RaiseAllValuesChanged();
		}

		public void RaiseHistoryLoaded()
		{
			IsHistoryLoaded = true;

			// The flag is set before the event so that handlers read true.
			HistoryLoaded.Raise(this);
		}

		private static void ValidateNewDataDoesNotContainsAlreadyPresentedData(DateTimeKey[] newData, TimeSeries oldData)
		{
			if (newData.Any(newKey => oldData.Any(newKey.Equals)))
			{
				_logger.DevError("CTXM-11053 Temporary error for 4.6. Presented data contains new data");
			}
		}

		private static bool IsNewTrendBar(in DateTimeKey openTime, DateTimeKey lastOpenTime, long tickVolume)
		{
			// A bar counts as new only on its first tick, and only when its open time differs from
			// the last bar's.
			return tickVolume == 1 && openTime != lastOpenTime; // Adding first tick in a new bar
		}

		private void InsertTrendBar(int indexToInsert, DateTimeKey dateTime, double close)
		{
			InsertOrAddItem(OpenTime, indexToInsert, dateTime);
			InsertOrAddItem(Close, indexToInsert, close);
		}

		private static void InsertOrAddItem<T>(WritableDataSeries<T> collection, int indexToInsert, T value) where T : struct, IEquatable<T>
		{
			// An index past the end appends instead of inserting. An index equal to Count still
			// goes to Insert.
			if (collection.Count < indexToInsert)
			{
				collection.AddRange(value);
			}
			else
			{
				collection.Insert(indexToInsert, value);
			}
		}

		private SingleItemChangedEventArgs InsertOrUpdateTrendBar(in DateTimeKey dateTime, double close, Action<int, DateTimeKey, double> insertAction)
		{
			// An exact open-time match updates only the close. The open time stays and nothing is
			// inserted.
			var sameTrendBarIndex = OpenTime.IndexOf(in dateTime);

			if (sameTrendBarIndex > -1)
			{
				// update
				Close[sameTrendBarIndex] = close;

				return new SingleItemChangedEventArgs(SingleItemChangedEventArgsAction.Updating, sameTrendBarIndex);
			}

			// find index to insert
			var indexToInsert = FindIndexToInsert(OpenTime, in dateTime);

			// insert
			insertAction(indexToInsert, dateTime, close);

			return new SingleItemChangedEventArgs(SingleItemChangedEventArgsAction.Inserting, indexToInsert);
		}

		private static int FindIndexToInsert(TimeSeries openTime, in DateTimeKey dateTime)
		{
			var sameTrendBarIndex = openTime.BinarySearch(in dateTime);

			if (sameTrendBarIndex < 0)
			{
				// With open times 10, 20, 30, searching for 25 returns ~2, which is -3, and ~-3 is
				// 2, the slot after 20. This relies on OpenTime being sorted.
				return ~sameTrendBarIndex; // ~ produce index from negative value
			}

			return sameTrendBarIndex;
		}

		private void RaiseBar()
		{
			Bar.Raise();
		}
	}
}
