/*
 * Mirrors one main-thread WritableDataSeries into a UI-thread series of the same element type.
 * Construction subscribes to per-index and whole-series change events and schedules an initial
 * full copy. Each event reads either the changed value or the whole data on the main thread. It
 * then queues a write on the UI dispatcher under this instance's private cancellation token.
 */
using System;
using Core.Tools.Cancellation;
using Core.Tools.Threading.Asserts;
using Core.Tools.Threading.Dispatcher;
using Mobile.Domain.DataSeries;
using Mobile.Domain.TestInstrumentation;

namespace Mobile.AlgoModel.DataManager
{
	public class SingleDataSeriesSynchronizationService<T> : MemoryTrackingObject, ISingleDataSeriesSynchronizationService, IDisposable where T : struct, IEquatable<T>
	{
		/// <summary>
		/// Each instance creates its own token, so disposing one service cancels only the work it
		/// queued itself.
		/// </summary>
		private readonly IPrivateCancellationToken _cancellationToken;
		private readonly WritableDataSeries<T>    _mainThreadDataSeries;
		private readonly WritableDataSeries<T>    _uiThreadDataSeries;
		private readonly IUIThreadDispatcher       _uiThreadDispatcher;

		public SingleDataSeriesSynchronizationService(SingleDataSeriesSynchronizationServiceParameters<T> parameters, IUIThreadDispatcher uiThreadDispatcher, IPrivateCancellationTokenFactory cancellationTokenFactory)
		{
			ThreadAssert.IsMain();

			_cancellationToken = cancellationTokenFactory.Create();

			_mainThreadDataSeries = parameters.MainThreadDataSeries;
			_uiThreadDataSeries   = parameters.UIThreadDataSeries;
			_uiThreadDispatcher    = uiThreadDispatcher;

			_mainThreadDataSeries.ValueChanged     += MainThreadDataSeriesOnValueChanged;
			_mainThreadDataSeries.AllValuesChanged += MainThreadDataSeriesOnAllValuesChanged;

			ScheduleCopyAllData();
		}

		private void ScheduleCopyAllData()
		{
			// The data is read on the main thread now; the closure only writes it into the UI
			// series.
			var mainThreadData = _mainThreadDataSeries.GetData(0);

			ScheduleToUIThread(() => CopyDataToUIThreadDataSeries(mainThreadData));
		}

		private void MainThreadDataSeriesOnAllValuesChanged(WritableDataSeries<T> writableDataSeries)
		{
			ScheduleCopyAllData();
		}

		private void ScheduleToUIThread(Action action)
		{
			_uiThreadDispatcher.ExecuteAsync(action, "SingleDataSeriesSynchronizationService.ScheduleToUIThread", DispatcherPriority.Normal, _cancellationToken.PublicToken);
		}

		private void MainThreadDataSeriesOnValueChanged(WritableDataSeries<T> dataSeries, int index)
		{
			// The value is read at event time rather than inside the closure, so the UI receives
			// it as it was when the change was raised.
			var value = dataSeries[index];

			ScheduleToUIThread(() => CopyValueToUIThreadDataSeries(index, value));
		}

		private void CopyValueToUIThreadDataSeries(int index, T value)
		{
			// This writes by index, so the UI series must already hold that index from an earlier
			// full copy.
			_uiThreadDataSeries[index] = value;
		}

		private void CopyDataToUIThreadDataSeries(T[] mainThreadData)
		{
			_uiThreadDataSeries.ReplaceData(0, mainThreadData);
		}

		public void Dispose()
		{
			ThreadAssert.IsMain();

			// Cancelling comes first and covers copies already queued with this token. The
			// handlers are detached after that.
			_cancellationToken.Cancel();

			_mainThreadDataSeries.ValueChanged     -= MainThreadDataSeriesOnValueChanged;
			_mainThreadDataSeries.AllValuesChanged -= MainThreadDataSeriesOnAllValuesChanged;
		}
	}
}
