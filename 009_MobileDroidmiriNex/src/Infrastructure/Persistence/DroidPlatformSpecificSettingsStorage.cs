/*
 * Persists string, boolean, long, date-time and time-span settings in Android shared preferences
 * obtained from the provider with a null name and private mode. Each primitive read or write opens
 * the preferences under one instance lock and disposes them afterwards. Writes use Commit, which
 * completes synchronously. Date-times and time spans are stored as strings and parsed back, and
 * passing null for either stores a null string.
 */
using Android.Content;
using Mobile.Infrastructure.PlatformSpecificSettings;
using Mobile.Droid.Infrastructure.Services.SharedPreferences;
using System;
using System.Globalization;

namespace Mobile.Droid.miriNex.Infrastructure.Persistence
{
    public class DroidPlatformSpecificSettingsStorage : IPlatformSpecificSettingsStorage
    {
        private readonly IDroidSharedPreferencesProvider _droidSharedPreferencesProvider;
        /// <summary>
        /// Serializes all access through this instance. The date and time-span methods take the
        /// lock through GetString and SetString.
        /// </summary>
        private readonly object _lock = new ();

        public DroidPlatformSpecificSettingsStorage(IDroidSharedPreferencesProvider droidSharedPreferencesProvider)
        {
            _droidSharedPreferencesProvider = droidSharedPreferencesProvider;
        }

        public string? GetString(string key)
        {
            lock (_lock)
            {
                using var sharedPreferences = _droidSharedPreferencesProvider.GetSharedPreferences(null, FileCreationMode.Private);
                // Returns null both when the key is absent and when the preferences object cannot
                // be obtained.
                return sharedPreferences?.GetString(key, null);
            }
        }

        public void SetString(string key, string? value)
        {
            lock (_lock)
            {
                using var sharedPreferences = _droidSharedPreferencesProvider.GetSharedPreferences(null, FileCreationMode.Private);
                // Android treats PutString with a null value as removing the key. Commit finishes
                // writing before the lock is released.
                sharedPreferences?.Edit()?
                    .PutString(key, value)?
                    .Commit();
            }
        }

        public bool? GetBoolean(string key)
        {
            lock (_lock)
            {
                using var sharedPreferences = _droidSharedPreferencesProvider.GetSharedPreferences(null, FileCreationMode.Private);
                // A missing key reads as false, not null. Null comes back only when the
                // preferences object is null.
                return sharedPreferences?.GetBoolean(key, false);
            }
        }

        public void SetBoolean(string key, bool value)
        {
            lock (_lock)
            {
                using var sharedPreferences = _droidSharedPreferencesProvider.GetSharedPreferences(null, FileCreationMode.Private);
                sharedPreferences?.Edit()?
                    .PutBoolean(key, value)?
                    .Commit();
            }
        }

        public long? GetLong(string key)
        {
            lock (_lock)
            {
                using var sharedPreferences = _droidSharedPreferencesProvider.GetSharedPreferences(null, FileCreationMode.Private);
                // Likewise, a missing key reads as 0.
                return sharedPreferences?.GetLong(key, 0);
            }
        }

        public void SetLong(string key, long value)
        {
            lock (_lock)
            {
                using var sharedPreferences = _droidSharedPreferencesProvider.GetSharedPreferences(null, FileCreationMode.Private);
                sharedPreferences?.Edit()?
                    .PutLong(key, value)?
                    .Commit();
            }
        }

        public DateTime? GetDateTime(string key)
        {
            var storedValue = GetString(key);
            if (string.IsNullOrEmpty(storedValue))
            {
                return null;
            }

            // Tries the invariant format that SetDateTime writes first, then the current culture.
            // Text that neither accepts yields null.
            if (DateTime.TryParse(storedValue, CultureInfo.InvariantCulture, DateTimeStyles.None, out var result))
            {
                return result;
            }

            return DateTime.TryParse(storedValue, out result) ? result : null;
        }

        public void SetDateTime(string key, DateTime? value)
        {
            if (value == null)
            {
                SetString(key, null);
                return;
            }

            // The invariant general format keeps whole seconds only and drops DateTimeKind, so
            // fractions of a second and the kind are lost on a round trip.
            SetString(key, value.Value.ToString(CultureInfo.InvariantCulture));
        }

        public TimeSpan? GetTimeSpan(string key)
        {
            var storedValue = GetString(key);
            if (string.IsNullOrEmpty(storedValue))
            {
                return null;
            }

            // SetTimeSpan stores the constant format, for example 1.02:03:04 for 1 day, 2 hours, 3
            // minutes and 4 seconds, which the invariant parse reads back. The current-culture
            // parse is only a fallback.
            if (TimeSpan.TryParse(storedValue, CultureInfo.InvariantCulture, out var result))
            {
                return result;
            }

            return TimeSpan.TryParse(storedValue, out result) ? result : null;
        }

        public void SetTimeSpan(string key, TimeSpan? value)
        {
            if (value == null)
            {
                SetString(key, null);
                return;
            }

            // TimeSpan.ToString() with no arguments uses the culture-independent constant ("c")
            // format.
            SetString(key, value.Value.ToString());
        }
    }
}
