using System.ComponentModel;
using Mobile.Droid.ViewModels.TestTools.Performance.Sampling;

namespace Mobile.Droid.ViewModels.TestTools.Performance
{
	/// <summary>
	/// The performance monitor test tool: the trace of slow work and the main and UI thread dispatchers.
	/// </summary>
	public interface IPerformanceMonitorViewModel : INotifyPropertyChanged
	{
		ISamplingViewModel SamplingViewModel { get; }

		IDispatcherMonitorViewModel MainThreadMonitorViewModel { get; }

		IDispatcherMonitorViewModel UIThreadMonitorViewModel { get; }
	}
}
