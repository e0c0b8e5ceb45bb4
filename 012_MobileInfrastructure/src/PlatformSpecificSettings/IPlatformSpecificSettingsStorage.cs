/*
 * Typed key-value store with a get and set pair for each of string, bool, long, DateTime and
 * TimeSpan.
 */
using System;

namespace Mobile.Infrastructure.PlatformSpecificSettings
{
    public interface IPlatformSpecificSettingsStorage
    {
        string GetString(string key);
        void SetString(string key, string value);

        /// <summary>
        /// Value-type getters return nullable values, so a caller can receive null instead of a
        /// value.
        /// </summary>
        bool? GetBoolean(string key);
        void SetBoolean(string key, bool value);

        long? GetLong(string key);
        void SetLong(string key, long value);

        DateTime? GetDateTime(string key);
        /// <summary>
        /// The DateTime and TimeSpan setters accept null, unlike the bool and long setters.
        /// </summary>
        void SetDateTime(string key, DateTime? value);

        TimeSpan? GetTimeSpan(string key);
        void SetTimeSpan(string key, TimeSpan? value);
    }
}
