/*
 * Turns a dispatcher's growing busy-time total into a percentage per refresh. Each Refresh takes
 * the busy time added since the previous call and divides it by the wall time the stopwatch
 * measured over the same span.
 */
using System;
using System.Diagnostics;
using Core.Tools.Threading.Monitoring;
using Mobile.ViewModels.Base;

namespace Mobile.Droid.ViewModels.TestTools.Performance
{
	/// <summary>
	/// A dispatcher's load: the share, in percent, of the time between two refreshes that its thread
	/// spent running work.
	/// </summary>
	public sealed class DispatcherLoadingViewModel : ViewModel
	{
		private readonly DispatcherMeasurements _measurements;
		private readonly Stopwatch _sinceLastRefresh = Stopwatch.StartNew();
		private TimeSpan _lastBusyTime;
		private int _loading;

		public DispatcherLoadingViewModel(DispatcherMeasurements measurements)
		{
			_measurements = measurements;
			_lastBusyTime = measurements?.BusyTime ?? TimeSpan.Zero;
		}

		public int Loading
		{
			get => _loading;
			private set => SetProperty(ref _loading, value);
		}

		public void Refresh()
		{
			if (_measurements == null)
			{
				return;
			}

			var busyTime = _measurements.BusyTime;
			var elapsed = _sinceLastRefresh.Elapsed;
			_sinceLastRefresh.Restart();
			var busy = busyTime - _lastBusyTime;
			_lastBusyTime = busyTime;
			if (elapsed > TimeSpan.Zero)
			{
				// Example: 250 ms busy over 1 s elapsed gives 0.25, shown as 25. Clamping holds a
				// busy delta larger than the elapsed time at 100.
				Loading = (int)Math.Round(Math.Clamp(busy / elapsed, 0, 1) * 100);
			}
		}
	}
}
