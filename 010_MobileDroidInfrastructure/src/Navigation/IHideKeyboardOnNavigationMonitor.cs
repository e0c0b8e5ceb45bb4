namespace Mobile.Droid.Infrastructure.Navigation
{
	/// <summary>
	/// Hides the soft keyboard whenever the app navigates to another screen.
	/// </summary>
	public interface IHideKeyboardOnNavigationMonitor
	{
	}
}
