namespace Mobile.Droid.Infrastructure.Navigation
{
	/// <summary>
	/// What the app does when the user goes back (the hardware button or the toolbar's arrow).
	/// </summary>
	public interface IBackPressedUIThreadHandler
	{
		void OnBackPressed(bool hardwareBackPressed);
	}
}
