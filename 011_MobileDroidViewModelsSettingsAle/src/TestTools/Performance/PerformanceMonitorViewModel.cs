/*
 * Builds monitors for the main-thread and UI-thread dispatchers plus a sampling view. The
 * constructor starts a UI-thread timer that calls Refresh on all three every RefreshInterval.
 * Dispose disposes the timer before the children it refreshes, then disposes each child.
 */
using System;
using Core.Container;
using Core.Tools.Threading.Dispatcher;
using Core.Tools.Timers.UIThreadTimer;
using Mobile.Droid.ViewModels.TestTools.Performance.Sampling;
using Mobile.ViewModels.Base;

namespace Mobile.Droid.ViewModels.TestTools.Performance
{
	/// <summary>
	/// Refreshes the dispatchers' load and queue sizes and the trace once a <see cref="RefreshInterval"/>
	/// on the UI thread, until disposed.
	/// </summary>
	[Export(InstanceKind.PerDependency, typeof(IPerformanceMonitorViewModel))]
	public sealed class PerformanceMonitorViewModel : ViewModel, IPerformanceMonitorViewModel
	{
		public static readonly TimeSpan RefreshInterval = TimeSpan.FromSeconds(1);

		private readonly DispatcherMonitorViewModel _mainThreadMonitorViewModel;
		private readonly DispatcherMonitorViewModel _uiThreadMonitorViewModel;
		private readonly SamplingViewModel _samplingViewModel = new SamplingViewModel();
		private readonly IUIThreadTimer _refreshTimer;

		public PerformanceMonitorViewModel(IMainThreadDispatcher mainThreadDispatcher, IUIThreadDispatcher uiThreadDispatcher,
			IUIThreadTimerFactory uiThreadTimerFactory)
		{
			_mainThreadMonitorViewModel = new DispatcherMonitorViewModel("Main thread", mainThreadDispatcher);
			_uiThreadMonitorViewModel = new DispatcherMonitorViewModel("UI thread", uiThreadDispatcher);
			// The timer is created and started in the constructor, so refreshing begins as soon as
			// an instance is resolved. Because the export is per dependency, each resolution gets
			// its own timer.
			_refreshTimer = uiThreadTimerFactory.CreateUIThreadTimer(Refresh, RefreshInterval);
			_refreshTimer.Start();
		}

		public ISamplingViewModel SamplingViewModel => _samplingViewModel;

		public IDispatcherMonitorViewModel MainThreadMonitorViewModel => _mainThreadMonitorViewModel;

		public IDispatcherMonitorViewModel UIThreadMonitorViewModel => _uiThreadMonitorViewModel;

		private void Refresh()
		{
			_mainThreadMonitorViewModel.Refresh();
			_uiThreadMonitorViewModel.Refresh();
			_samplingViewModel.Refresh();
		}

		public override void Dispose()
		{
			_refreshTimer.Dispose();
			_samplingViewModel.Dispose();
			_mainThreadMonitorViewModel.Dispose();
			_uiThreadMonitorViewModel.Dispose();
			base.Dispose();
		}
	}
}
