using Android.App;
using Android.Views;
using Mobile.Droid.Infrastructure;

namespace Mobile.Droid.miriNex.Extensions;

public static class ActivityExtensions
{
    /// <summary>
    /// Lays the activity's window out right to left when the user's chosen culture is a right to
    /// left one, else left to right. Before the services are set up, left to right is used.
    /// </summary>
    public static void InitLayoutDirection(this Activity activity)
    {
        var isRightToLeft = DroidInfrastructureServices.DroidCachedCultureUIThreadService?.IsRightToLeftLayout == true;
        activity.Window.DecorView.LayoutDirection = isRightToLeft ? LayoutDirection.Rtl : LayoutDirection.Ltr;
    }
}
