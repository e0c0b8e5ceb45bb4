using Android.Content;

namespace Mobile.Droid.Infrastructure.Services.SharedPreferences
{
	public interface IDroidSharedPreferencesProvider
	{
		/// <summary>
		/// The preferences file of that name; a null name gives the app's default preferences. Null
		/// when there is no application context yet.
		/// </summary>
		ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode);
	}
}
