/*
 * Converts a bool into a theme colour by choosing one of two attributes from the converter
 * parameter and resolving it against the given view.
 */
using System;
using Android.Graphics;
using Core.Binding.Converters;
using Mobile.Droid.miriNex.Converters;
using Mobile.Droid.miriNex.Views.Extensions;
using View = Android.Views.View;

namespace Mobile.Droid.miriNex.Views.Controls;

public sealed class BoolToMaterialColorConverter : ValueConverter<bool, Color>
{
    private readonly View _view;

    public BoolToMaterialColorConverter(View view)
    {
        _view = view;
    }

    protected override Color TypedConvert(bool value, object parameter)
    {
        // Any parameter that is not a BoolToIntConverterValues, null or not, throws here.
        if (parameter is not BoolToIntConverterValues resources)
        {
            throw new ArgumentNullException(nameof(resources));
        }

        // Example: true selects resources.TrueValue, which GetMaterialColor resolves through the
        // view's theme.
        return _view.GetMaterialColor(value ? resources.TrueValue : resources.FalseValue);
    }
}
