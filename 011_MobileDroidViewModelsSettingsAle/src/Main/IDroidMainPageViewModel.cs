using Mobile.Droid.ViewModels.Main.Progress;
using Mobile.Droid.ViewModels.Main.ScreenOrientation;
using Mobile.ViewModels.Apps;
using Mobile.ViewModels.Controls.ActionBar;
using Mobile.ViewModels.Controls.Drawer;

namespace Mobile.Droid.ViewModels.Main
{
	/// <summary>
	/// The main activity's view model: the shared main page plus what only the Android activity binds
	/// (action bar, drawer, navigation progress, allowed orientation, first quote received).
	/// </summary>
	public interface IDroidMainPageViewModel : IMainPageViewModel
	{
		IActionBarViewModel ActionBarViewModel { get; }

		IDrawerViewModel DrawerViewModel { get; }

		INavigationProgressViewModel NavigationProgressViewModel { get; }

		IScreenOrientationViewModel ScreenOrientationViewModel { get; }

		bool IsFirstSpotQuoteReceived { get; }
	}
}
