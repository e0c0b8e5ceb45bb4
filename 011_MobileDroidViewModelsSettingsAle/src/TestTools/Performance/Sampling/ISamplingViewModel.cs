using System.ComponentModel;

namespace Mobile.Droid.ViewModels.TestTools.Performance.Sampling
{
	/// <summary>
	/// The tracing section of the performance monitor: switches the sampling of timed work on and off
	/// and lists the slowest samples since it was switched on.
	/// </summary>
	public interface ISamplingViewModel : INotifyPropertyChanged
	{
		bool IsSampling { get; set; }

		string Samples { get; }
	}
}
