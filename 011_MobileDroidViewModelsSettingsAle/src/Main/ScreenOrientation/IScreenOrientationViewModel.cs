using System.ComponentModel;

namespace Mobile.Droid.ViewModels.Main.ScreenOrientation
{
	/// <summary>
	/// The orientation the current screen allows; changes are announced through PropertyChanged.
	/// </summary>
	public interface IScreenOrientationViewModel : INotifyPropertyChanged
	{
		ScreenOrientation ScreenOrientation { get; }
	}
}
