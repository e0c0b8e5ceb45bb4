using System.Collections.Concurrent;
using Android.App;

namespace Mobile.Droid.miriNex.Converters;

/// <summary>
/// Finds the flag drawable of a two-letter country code: the drawable named "flag_" and the code in
/// lower case (flag_gb for "GB"). Null when the code is empty or no such drawable exists.
/// </summary>
public static class CountryCodeToFlagImageIdConverter
{
    private static readonly ConcurrentDictionary<string, int?> _cache = new();

    public static int? Convert(string countryCode)
    {
        if (string.IsNullOrWhiteSpace(countryCode))
        {
            return null;
        }

        return _cache.GetOrAdd(countryCode.Trim().ToLowerInvariant(), code =>
        {
            var context = Application.Context;
            var id = context.Resources.GetIdentifier("flag_" + code, "drawable", context.PackageName);
            return id != 0 ? id : null;
        });
    }
}
