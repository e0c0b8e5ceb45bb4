/*
 * Turns a boolean into the theme's positive colour for true or its negative colour for false,
 * resolving each through the held view.
 */
using Android.Graphics;
using Android.Views;
using Core.Binding.Converters;
using Mobile.Droid.miriNex.Views.Extensions;

namespace Mobile.Droid.miriNex.Converters;

public sealed class BoolToPositiveOrNegativeColorConverter : ValueConverter<bool, Color>
{
    private readonly View _view;

    public BoolToPositiveOrNegativeColorConverter(View view)
    {
        _view = view;
    }

    /// <summary>
    /// The second parameter is unused.
    /// </summary>
    protected override Color TypedConvert(bool value, object b)
    {
        return value ? _view.GetMaterialColor(Resource.Attribute.ctraderPositiveColor) : _view.GetMaterialColor(Resource.Attribute.ctraderNegativeColor);
    }
}
