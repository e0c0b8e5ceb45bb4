/*
 * Reports content-scheme support only on Android 7.0 (API 24) or later.
 */
using Android.OS;
using Mobile.Droid.Infrastructure.Services;

namespace Mobile.Droid.miriNex.Services;

public class DroidApiAvailabilityChecker : IDroidApiAvailabilityChecker
{
	public bool IsContentSchemeSupported => Build.VERSION.SdkInt >= BuildVersionCodes.N;
}
