/*
 * Writes the current culture name into the default shared preferences, where
 * DroidCachedCultureUIThreadService later reads it. It saves once on construction and again on
 * every culture change it listens to. Commit writes synchronously, so the value is stored before
 * Save returns.
 */
using System;
using Android.Content;
using Core.Container;
using Mobile.Domain.Localization;

namespace Mobile.Droid.Infrastructure.Services.SharedPreferences
{
	[Export(InstanceKind.Singleton, typeof(ISaveCurrentCultureToDroidSharedPreferencesMonitor))]
	public class SaveCurrentCultureToDroidSharedPreferencesMonitor : ISaveCurrentCultureToDroidSharedPreferencesMonitor, ICurrentCultureChangedListener, IDisposable
	{
		public const string CurrentCultureKey = "CurrentCulture";

		private readonly ICurrentCultureService _currentCultureService;
		private readonly IDroidSharedPreferencesProvider _droidSharedPreferencesProvider;

		public SaveCurrentCultureToDroidSharedPreferencesMonitor(ICurrentCultureService currentCultureService, IDroidSharedPreferencesProvider droidSharedPreferencesProvider)
		{
			_currentCultureService = currentCultureService;
			_droidSharedPreferencesProvider = droidSharedPreferencesProvider;

			// The listener is added before the first save, so a change arriving after construction
			// is written too.
			_currentCultureService.CurrentCultureChangedEvent.AddListener(this);
			Save();
		}

		void ICurrentCultureChangedListener.OnCurrentCultureChanged()
		{
			Save();
		}

		private void Save()
		{
			// Until a culture value is set nothing is stored, and the reader then falls back to
			// left to right.
			if (!_currentCultureService.WasValueSet)
			{
				return;
			}

			using var sharedPreferences = _droidSharedPreferencesProvider.GetSharedPreferences(null, FileCreationMode.Private);
			sharedPreferences?.Edit()?
				.PutString(CurrentCultureKey, _currentCultureService.GetCurrentCultureName())?
				.Commit();
		}

		public void Dispose()
		{
			_currentCultureService.CurrentCultureChangedEvent.RemoveListener(this);
		}
	}
}
