/*
 * Turns a boolean into one of two theme colours, blue for true and green for false, resolved
 * through the held view.
 */
using Android.Graphics;
using Android.Views;
using Core.Binding.Converters;
using Mobile.Droid.miriNex.Views.Extensions;

namespace Mobile.Droid.miriNex.Converters;

public sealed class BoolToIndicatedColorConverter : ValueConverter<bool, Color>
{
    private readonly View _view;

    public BoolToIndicatedColorConverter(View view)
    {
        _view = view;
    }

    /// <summary>
    /// Both colours are looked up from theme attributes on each call.
    /// </summary>
    protected override Color TypedConvert(bool value, object parameter)
    {
        return value ? _view.GetMaterialColor(Resource.Attribute.ctraderBlue) : _view.GetMaterialColor(Resource.Attribute.ctraderGreen);
    }
}
