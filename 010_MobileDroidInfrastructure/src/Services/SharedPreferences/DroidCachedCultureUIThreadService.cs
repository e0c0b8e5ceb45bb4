/*
 * Reports whether the saved culture lays text out right to left. The first read opens the default
 * shared preferences and takes the culture name stored under the save monitor's key. It caches the
 * answer in a nullable field, so later reads skip storage even if the saved culture changes.
 */
using System.Globalization;
using Android.Content;
using Core.Container;

namespace Mobile.Droid.Infrastructure.Services.SharedPreferences
{
	/// <summary>
	/// Reads the saved culture once, on first use; an unknown or missing name counts as left to
	/// right.
	/// </summary>
	[Export(InstanceKind.Singleton, typeof(IDroidCachedCultureUIThreadService))]
	public class DroidCachedCultureUIThreadService : IDroidCachedCultureUIThreadService
	{
		private readonly IDroidSharedPreferencesProvider _droidSharedPreferencesProvider;
		private bool? _isRightToLeftLayout;

		public DroidCachedCultureUIThreadService(IDroidSharedPreferencesProvider droidSharedPreferencesProvider)
		{
			_droidSharedPreferencesProvider = droidSharedPreferencesProvider;
		}

		public bool IsRightToLeftLayout => _isRightToLeftLayout ??= ReadIsRightToLeft();

		private bool ReadIsRightToLeft()
		{
			using var sharedPreferences = _droidSharedPreferencesProvider.GetSharedPreferences(null, FileCreationMode.Private);
			var cultureName = sharedPreferences?.GetString(SaveCurrentCultureToDroidSharedPreferencesMonitor.CurrentCultureKey, null);
			if (string.IsNullOrEmpty(cultureName))
			{
				return false;
			}

			try
			{
				// A name the runtime does not know throws and counts as left to right, as does a
				// missing one. For example, "ar" yields true.
				return new CultureInfo(cultureName).TextInfo.IsRightToLeft;
			}
			catch (CultureNotFoundException)
			{
				return false;
			}
		}
	}
}
