using System.ComponentModel;

namespace Mobile.Droid.ViewModels.Main.Progress
{
	/// <summary>
	/// Whether a navigation is in progress (the bottom menu's loading circle shows while it is).
	/// </summary>
	public interface INavigationProgressViewModel : INotifyPropertyChanged
	{
		bool IsInProgress { get; }
	}
}
