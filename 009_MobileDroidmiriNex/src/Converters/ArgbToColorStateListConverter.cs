/*
 * Wraps an Argb colour in a single-colour ColorStateList for views that take state lists.
 */
using Android.Content.Res;
using Core.Tools.System;
using Mobile.Droid.miriNex.Extensions;

namespace Mobile.Droid.miriNex.Converters;

public static class ArgbToColorStateListConverter
{
    public static ColorStateList Convert(Argb argb)
    {
        // ValueOf builds a list that gives the same colour in every view state.
        return ColorStateList.ValueOf(argb.ToAndroidColor());
    }
}
