using System;
using Android.Runtime;

namespace Mobile.Droid.miriNex.Extensions
{
    public static class JavaObjectExtensions
    {
        /// <summary>
        /// True for a Java object whose peer Android has already released (its handle is zero), so
        /// it must not be touched any more. Null and plain .NET objects are not disposed by Android.
        /// </summary>
        public static bool IsDisposedByAndroid(this object target)
        {
            return target is IJavaObject javaObject && javaObject.Handle == IntPtr.Zero;
        }
    }
}
