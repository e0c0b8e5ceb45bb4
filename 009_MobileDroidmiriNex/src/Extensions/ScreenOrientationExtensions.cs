/*
 * Translates the app's own screen orientation values into Android's ScreenOrientation values, one
 * case per value.
 */
using System;
using AndroidScreenOrientation = Android.Content.PM.ScreenOrientation;
using AppScreenOrientation = Mobile.Droid.ViewModels.Main.ScreenOrientation.ScreenOrientation;

namespace Mobile.Droid.miriNex.Extensions
{
    static class ScreenOrientationExtensions
    {
        /// <summary>
        /// PortraitSensor becomes SensorPortrait, which lets the sensor pick either portrait
        /// direction. Any value without a case, including a cast of an undefined number, throws
        /// ArgumentOutOfRangeException rather than falling back to Unspecified.
        /// </summary>
        internal static AndroidScreenOrientation ToAndroidOrientation(this AppScreenOrientation screenOrientation)
            => screenOrientation switch
            {
                AppScreenOrientation.Unspecified => AndroidScreenOrientation.Unspecified,
                AppScreenOrientation.PortraitSensor => AndroidScreenOrientation.SensorPortrait,
                AppScreenOrientation.Landscape => AndroidScreenOrientation.Landscape,
                AppScreenOrientation.Portrait => AndroidScreenOrientation.Portrait,
                _ => throw new ArgumentOutOfRangeException(nameof(screenOrientation))
            };
    }
}
