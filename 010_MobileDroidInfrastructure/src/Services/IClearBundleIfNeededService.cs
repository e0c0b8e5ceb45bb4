using Android.OS;

namespace Mobile.Droid.Infrastructure.Services
{
	/// <summary>
	/// Empties a saved instance state that the app cannot restore, before Android reads it.
	/// </summary>
	public interface IClearBundleIfNeededService
	{
		void ClearIfNeeded(Bundle savedInstanceState);
	}
}
