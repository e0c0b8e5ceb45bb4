using System.ComponentModel;
using Mobile.Droid.ViewModels.TestTools.Performance.QueueSize;

namespace Mobile.Droid.ViewModels.TestTools.Performance
{
	/// <summary>
	/// One dispatcher in the performance monitor: its name, its load and its queue sizes.
	/// </summary>
	public interface IDispatcherMonitorViewModel : INotifyPropertyChanged
	{
		string Title { get; }

		DispatcherLoadingViewModel LoadingViewModel { get; }

		IQueueSizeViewModel QueueSizeViewModel { get; }
	}
}
