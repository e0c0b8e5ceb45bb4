namespace Mobile.Droid.Infrastructure.Services.SharedPreferences
{
	/// <summary>
	/// Keeps the current culture's name in the shared preferences, where the app reads it at the
	/// next start before its settings are loaded.
	/// </summary>
	public interface ISaveCurrentCultureToDroidSharedPreferencesMonitor
	{
	}
}
