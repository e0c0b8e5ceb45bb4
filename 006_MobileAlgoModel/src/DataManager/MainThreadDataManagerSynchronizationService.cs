/*
 * Keeps an IUIThreadDataManager in step with an IMainThreadDataManager across threads. Each
 * handler reads the current main-thread values on the calling thread, as locals or list copies. It
 * then queues a closure on the UI dispatcher that writes those values into the UI manager and
 * raises the matching UI event, so the closure never reads the main-thread manager itself. The
 * constructor subscribes five handlers and pushes a full snapshot at once, and Dispose removes the
 * same five.
 */
using System;
using System.Linq;
using Core.Container;
using Core.Tools.Cancellation;
using Core.Tools.Threading;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.ChartFrames;
using Mobile.Domain.DataSeries;
using Mobile.Domain.TrendBars;

namespace Mobile.AlgoModel.DataManager
{
	[Export(InstanceKind.Transient, typeof(IMainThreadDataManagerSynchronizationService))]
	public class MainThreadDataManagerSynchronizationService : IMainThreadDataManagerSynchronizationService, IDisposable
	{
		private readonly IMainThreadDataManager _mainThreadDataManager;
		private readonly IUIThreadDataManager   _uiThreadDataManager;
		private readonly IUIThreadDispatcher    _uiThreadDispatcher;

		public MainThreadDataManagerSynchronizationService(IMainThreadDataManager mainThreadDataManager, IUIThreadDataManager uiThreadDataManager, IUIThreadDispatcher uiThreadDispatcher)
		{
			// Construction must run on the main thread because it reads every main-thread series
			// for the initial snapshot.
			ThreadAssert.IsMain();

			_mainThreadDataManager = mainThreadDataManager;
			_uiThreadDataManager   = uiThreadDataManager;
			_uiThreadDispatcher    = uiThreadDispatcher;

			_mainThreadDataManager.AllDataSeriesChanged       += MainThreadDataManagerOnAllDataSeriesChanged;
			_mainThreadDataManager.BeforeHistoricalDataChanged      += MainThreadDataManagerOnBeforeHistoricalDataChanged;
			_mainThreadDataManager.IsHistoryLoadedChanged     += MainThreadDataManagerOnIsHistoryLoadedChanged;
			_mainThreadDataManager.ChartFramePeriodChanged    += MainThreadDataManagerOnChartFramePeriodChanged;
			_mainThreadDataManager.SingleItemChanged += OnSingleItemChanged;

			// Without this first copy, the UI manager would stay out of step until the main side
			// next raised AllDataSeriesChanged.
			MainThreadDataManagerOnAllDataSeriesChanged();
		}

		private void MainThreadDataManagerOnChartFramePeriodChanged()
		{
			// The period is read now, on the main thread, and only the captured value crosses to
			// the UI thread.
			var chartFramePeriod = _mainThreadDataManager.ChartFramePeriod;

			ScheduleToUIThread(() =>
			                      {
				                      _uiThreadDataManager.ChartFramePeriod = chartFramePeriod;
			                      });
		}

		private void MainThreadDataManagerOnIsHistoryLoadedChanged()
		{
			var isHistoryLoaded = _mainThreadDataManager.IsHistoryLoaded;

			ScheduleToUIThread(() =>
			                      {
				                      _uiThreadDataManager.IsHistoryLoaded = isHistoryLoaded;
			                      });
		}

		private void MainThreadDataManagerOnBeforeHistoricalDataChanged()
		{
			ScheduleToUIThread(() =>
			                      {
				                      // Nothing is captured here; only the notification is
				                      // forwarded.
				                      _uiThreadDataManager.RaiseBeforeHistoricalDataChanged();
			                      });
		}

		private void OnSingleItemChanged(SingleItemChangedEventArgs syncEventArgs)
		{
			// All nine values are read at the changed index straight away. That index is valid in
			// the UI series only if the UI side already matched the main side before this change.
			var  index     = syncEventArgs.Index;
			var  openTime  = _mainThreadDataManager.OpenTime[index];
			var  open      = _mainThreadDataManager.Open[index];
			var  high      = _mainThreadDataManager.High[index];
			var  low       = _mainThreadDataManager.Low[index];
			var  close     = _mainThreadDataManager.Close[index];
			var  tickVolume = _mainThreadDataManager.TickVolume[index];
			var  ask       = _mainThreadDataManager.Ask[index];
			var  isRealBid = _mainThreadDataManager.IsRealBid[index];
			var  isRealAsk = _mainThreadDataManager.IsRealAsk[index];

			ScheduleToUIThread(() =>
			                   {
				                   // Updating overwrites the row in all nine UI series. Any other
				                   // action inserts into all nine, so their lengths stay equal.
				                   // Inserting at 2 into five UI bars gives six, and the old bar
				                   // at 2 moves to 3.
				                   if (syncEventArgs.Action == SingleItemChangedEventArgsAction.Updating)
				                   {
					                   _uiThreadDataManager.OpenTime[index]  = openTime;
					                   _uiThreadDataManager.Open[index]      = open;
					                   _uiThreadDataManager.High[index]      = high;
					                   _uiThreadDataManager.Low[index]       = low;
					                   _uiThreadDataManager.Close[index]     = close;
					                   _uiThreadDataManager.TickVolume[index]  = tickVolume;
					                   _uiThreadDataManager.Ask[index]       = ask;
					                   _uiThreadDataManager.IsRealBid[index] = isRealBid;
					                   _uiThreadDataManager.IsRealAsk[index] = isRealAsk;
				                   }
				                   else
				                   {
					                   _uiThreadDataManager.OpenTime.Insert(index, openTime);
					                   _uiThreadDataManager.Open.Insert(index, open);
					                   _uiThreadDataManager.High.Insert(index, high);
					                   _uiThreadDataManager.Low.Insert(index, low);
					                   _uiThreadDataManager.Close.Insert(index, close);
					                   _uiThreadDataManager.TickVolume.Insert(index, tickVolume);
					                   _uiThreadDataManager.Ask.Insert(index,     ask);
					                   _uiThreadDataManager.IsRealBid.Insert(index, isRealBid);
					                   _uiThreadDataManager.IsRealAsk.Insert(index, isRealAsk);
				                   }

				                   // This is raised after all nine series are written, so handlers
				                   // see a complete row.
				                   _uiThreadDataManager.RaiseSingleItemChanged(syncEventArgs);
			                   });
		}

		private void MainThreadDataManagerOnAllDataSeriesChanged()
		{
			// ToList builds separate lists now, so main-thread changes made before the closure
			// runs do not alter what the UI receives.
			var openTime   = _mainThreadDataManager.OpenTime.Data.ToList();
			var open       = _mainThreadDataManager.Open.Data.ToList();
			var high       = _mainThreadDataManager.High.Data.ToList();
			var low        = _mainThreadDataManager.Low.Data.ToList();
			var close      = _mainThreadDataManager.Close.Data.ToList();
			var tickVolume = _mainThreadDataManager.TickVolume.Data.ToList();
			var ask        = _mainThreadDataManager.Ask.Data.ToList();
			var isRealBid  = _mainThreadDataManager.IsRealBid.Data.ToList();
			var isRealAsk  = _mainThreadDataManager.IsRealAsk.Data.ToList();

			ScheduleToUIThread(() =>
			                   {
				                   // ResetTo replaces each UI series with its snapshot, and a
				                   // single AllDataSeriesChanged follows once all nine are reset.
				                   _uiThreadDataManager.OpenTime.ResetTo(openTime);
				                   _uiThreadDataManager.Open.ResetTo(open);
				                   _uiThreadDataManager.High.ResetTo(high);
				                   _uiThreadDataManager.Low.ResetTo(low);
				                   _uiThreadDataManager.Close.ResetTo(close);
				                   _uiThreadDataManager.TickVolume.ResetTo(tickVolume);
				                   _uiThreadDataManager.Ask.ResetTo(ask);
				                   _uiThreadDataManager.IsRealBid.ResetTo(isRealBid);
				                   _uiThreadDataManager.IsRealAsk.ResetTo(isRealAsk);

				                   _uiThreadDataManager.RaiseAllDataSeriesChanged();
			                   });
		}

		private void ScheduleToUIThread(Action action)
		{
			// Because the token is PublicCancellationToken.None, Dispose has no token to cancel
			// for closures queued here. SingleDataSeriesSynchronizationService, by contrast,
			// cancels its own token.
			_uiThreadDispatcher.ExecuteAsync(action, "MainThreadDataManagerSynchronizationService.ScheduleToUIThread", DispatcherPriority.Normal, PublicCancellationToken.None);
		}

		public void Dispose()
		{
			// Unsubscribing runs on the main thread, the same thread where the handlers were
			// attached.
			ThreadAssert.IsMain();

			_mainThreadDataManager.AllDataSeriesChanged       -= MainThreadDataManagerOnAllDataSeriesChanged;
			_mainThreadDataManager.BeforeHistoricalDataChanged      -= MainThreadDataManagerOnBeforeHistoricalDataChanged;
			_mainThreadDataManager.IsHistoryLoadedChanged     -= MainThreadDataManagerOnIsHistoryLoadedChanged;
			_mainThreadDataManager.ChartFramePeriodChanged    -= MainThreadDataManagerOnChartFramePeriodChanged;
			_mainThreadDataManager.SingleItemChanged -= OnSingleItemChanged;
		}
	}
}
