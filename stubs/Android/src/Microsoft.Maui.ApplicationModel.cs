// Stand-in for the Android-only members of Microsoft.Maui.Essentials' Platform class (the package's
// portable build, which this build uses, has no Android members): the activity Essentials works with,
// and the permission results the activity passes on. Plain behaviour: both are kept; Init also sets the Android
// Browser, Share and Clipboard (AndroidEssentials).
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using Android.OS;

namespace Microsoft.Maui.ApplicationModel
{
	public static class PlatformAndroidMembers
	{
		private static readonly object Sync = new object();
		private static readonly Dictionary<string, Permission> PermissionResults = new Dictionary<string, Permission>();
		private static Activity _currentActivity;

		extension(Platform)
		{
			public static void Init(Activity activity, Bundle bundle)
			{
				lock (Sync) _currentActivity = activity;
				AndroidEssentials.Install(activity);
			}

			public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
			{
				lock (Sync)
				{
					for (var i = 0; i < permissions.Length && i < grantResults.Length; i++)
					{
						PermissionResults[permissions[i]] = grantResults[i];
					}
				}
			}
		}
	}
}
