/*
 * Converts a platform-neutral Argb value into an Android Color through the ToAndroidColor
 * extension, for binding colour properties.
 */
using Android.Graphics;
using Core.Binding.Converters;
using Core.Tools.System;
using Mobile.Droid.miriNex.Extensions;

namespace Mobile.Droid.miriNex.Converters;

public sealed class ArgbToColorConverter : ValueConverter<Argb, Color>
{
    private ArgbToColorConverter()
    {
    }

    /// <summary>
    /// The parameter is ignored.
    /// </summary>
    protected override Color TypedConvert(Argb argb, object parameter)
    {
        return argb.ToAndroidColor();
    }

    public static readonly ArgbToColorConverter Instance = new ArgbToColorConverter();
}
