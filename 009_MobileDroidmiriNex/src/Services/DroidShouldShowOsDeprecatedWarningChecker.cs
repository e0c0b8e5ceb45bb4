using Android.OS;
using Mobile.Infrastructure.Services.DeprecatedOsWarning;

namespace Mobile.Droid.miriNex.Services;

/// <summary>
/// The device's Android is outdated below API level 26 (Android 8): the app still runs there (its minimum is 24, as
/// the manifest says), but those versions are the ones whose support ends next.
/// </summary>
public class DroidShouldShowOsDeprecatedWarningChecker : IShouldShowOsDeprecatedWarningChecker
{
	public bool ShouldShow => Build.VERSION.SdkInt < BuildVersionCodes.O;
}
