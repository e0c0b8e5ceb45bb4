using System;
using Android.Content.Res;

namespace Mobile.Droid.miriNex.Extensions
{
    public static class DimensionExtensions
    {
        /// <summary>
        /// Density-independent pixels to device pixels on this screen, rounded to the nearest pixel.
        /// </summary>
        public static int DpToPx(this int dp)
        {
            var density = Resources.System?.DisplayMetrics?.Density ?? 1f;
            return (int)Math.Round(dp * density);
        }
    }
}
