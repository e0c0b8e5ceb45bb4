using Android.Graphics;
using Core.Tools.System;
using Application = Android.App.Application;

namespace Mobile.Droid.miriNex.Extensions
{
    public static class ColorExtensions
    {
        public static Color ToAndroidColor(this Argb argb) => new Color(argb.R, argb.G, argb.B, argb.A);

        public static Argb AsArgb(this Color color) => new Argb(color.A, color.R, color.G, color.B);

        /// <summary>
        /// The colour resource in the application's current theme.
        /// </summary>
        public static Color ColorFromResourceId(this int resourceId)
        {
            var context = Application.Context;
            return context.Resources.GetColor(resourceId, context.Theme);
        }

        /// <summary>
        /// The same colour at <paramref name="opacityPercent"/> percent opacity (0 transparent,
        /// 100 opaque).
        /// </summary>
        public static Color AddTransparency(this Color color, int opacityPercent)
        {
            var alpha = (int)System.Math.Round(255 * System.Math.Clamp(opacityPercent, 0, 100) / 100.0);
            return new Color(color.R, color.G, color.B, (byte)alpha);
        }
    }
}
