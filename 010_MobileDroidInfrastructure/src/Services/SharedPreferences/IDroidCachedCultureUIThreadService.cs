namespace Mobile.Droid.Infrastructure.Services.SharedPreferences
{
	/// <summary>
	/// The culture saved in the shared preferences at the last change, readable before the app's
	/// settings are loaded.
	/// </summary>
	public interface IDroidCachedCultureUIThreadService
	{
		bool IsRightToLeftLayout { get; }
	}
}
