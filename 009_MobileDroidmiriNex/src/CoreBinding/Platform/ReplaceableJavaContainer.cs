/*
 * Java object wrapper whose managed object can be swapped after creation. Its string form is taken
 * from the wrapped object.
 */
using System;
using Android.Runtime;
using Debug = System.Diagnostics.Debug;

namespace Mobile.Droid.miriNex.CoreBinding.Platform;

public class ReplaceableJavaContainer : Java.Lang.Object
{
    public object Object { get; set; }

    /// <summary>
    /// Returns the empty string when nothing is wrapped, so callers never get null here.
    /// </summary>
    public override string ToString()
    {
        return Object?.ToString() ?? string.Empty;
    }
}
