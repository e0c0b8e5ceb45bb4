/*
 * Gives one dispatcher a load view and a queue-size view, and both share the measurements taken
 * through IMeasuredDispatcher. When the dispatcher doesn't implement that interface, both get
 * null, so their Refresh calls do nothing and the title gains a suffix. The owner drives Refresh
 * and Dispose, and this class forwards both calls to the two children.
 */
using Core.Tools.Threading.Dispatcher;
using Core.Tools.Threading.Monitoring;
using Mobile.Droid.ViewModels.TestTools.Performance.QueueSize;
using Mobile.ViewModels.Base;

namespace Mobile.Droid.ViewModels.TestTools.Performance
{
	/// <summary>
	/// Monitors a dispatcher that keeps <see cref="DispatcherMeasurements"/>; one that keeps none is shown
	/// by name only.
	/// </summary>
	public sealed class DispatcherMonitorViewModel : ViewModel, IDispatcherMonitorViewModel
	{
		private readonly QueueSizeViewModel _queueSizeViewModel;

		public DispatcherMonitorViewModel(string title, IThreadDispatcher dispatcher)
		{
			var measurements = (dispatcher as IMeasuredDispatcher)?.Measurements;
			Title = measurements == null ? title + " (not measured)" : title;
			LoadingViewModel = new DispatcherLoadingViewModel(measurements);
			_queueSizeViewModel = new QueueSizeViewModel(measurements);
		}

		public string Title { get; }

		public DispatcherLoadingViewModel LoadingViewModel { get; }

		public IQueueSizeViewModel QueueSizeViewModel => _queueSizeViewModel;

		public void Refresh()
		{
			LoadingViewModel.Refresh();
			_queueSizeViewModel.Refresh();
		}

		public override void Dispose()
		{
			LoadingViewModel.Dispose();
			_queueSizeViewModel.Dispose();
			base.Dispose();
		}
	}
}
