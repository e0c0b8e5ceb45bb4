/*
 * Builds a System.Drawing rectangle from a view's on-screen position and its current width and
 * height. The position is written into the caller's two-element array, overwriting its previous
 * contents.
 */
using System.Drawing;
using Android.Graphics;
using Android.Views;

namespace Mobile.Droid.miriNex.Views.Extensions
{
    public static class ViewPositionUtilities
    {
        public static Rectangle GetViewRectangleOnScreen(View view, int[] sharedUninitializedLocationStorage)
        {
            view.GetLocationOnScreen(sharedUninitializedLocationStorage);
            var x = sharedUninitializedLocationStorage[0];
            var y = sharedUninitializedLocationStorage[1];
            return new Rectangle(x, y, view.Width, view.Height);
        }
    }
}
