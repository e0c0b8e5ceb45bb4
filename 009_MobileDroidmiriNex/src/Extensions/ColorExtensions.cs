using Android.Graphics;
using Core.Tools.System;
using Application = Android.App.Application;

namespace Mobile.Droid.miriNex.Extensions
{
    public static class ColorExtensions
    {
        public static Color ToAndroidColor(this Argb argb) => new Color(argb.R, argb.G, argb.B, argb.A);

        /// <summary>
        /// The colour resource in the application's current theme.
        /// </summary>
        public static Color ColorFromResourceId(int resourceId)
        {
            var context = Application.Context;
            return context.Resources.GetColor(resourceId, context.Theme);
        }
    }
}
