using System.ComponentModel;

namespace Mobile.Droid.ViewModels.TestTools.Performance.QueueSize
{
	/// <summary>
	/// The work waiting in a dispatcher's queue, by priority band, as text.
	/// </summary>
	public interface IQueueSizeViewModel : INotifyPropertyChanged
	{
		string High { get; }

		string Middle { get; }

		string Low { get; }
	}
}
