using System.Drawing;
using Android.Views;
using Mobile.Droid.miriNex.Views.Extensions;

namespace Mobile.Droid.miriNex.Extensions
{
    public static class ViewExtensions
    {
        /// <summary>
        /// The view's rectangle in screen coordinates; location is a two-element buffer the caller
        /// may share between calls.
        /// </summary>
        public static Rectangle GetViewRectangleOnScreen(this View view, int[] location) =>
            ViewPositionUtilities.GetViewRectangleOnScreen(view, location);
    }
}
