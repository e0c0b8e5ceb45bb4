using Android.Graphics;
using Android.Views;
using Core.Binding.Converters;
using Mobile.Droid.miriNex.Views.Extensions;

namespace Mobile.Droid.miriNex.Views.Blotter.Converters;

/// <summary>
/// The colour of a gain or loss, from the theme of the given view: positive above zero, negative
/// below, neutral at zero.
/// </summary>
public sealed class EquityToColorConverter : ValueConverter<decimal, Color>
{
    private readonly View _view;

    public EquityToColorConverter(View view)
    {
        _view = view;
    }

    protected override Color TypedConvert(decimal value, object parameter)
    {
        var attribute = value > 0 ? Resource.Attribute.colorPositive
            : value < 0 ? Resource.Attribute.colorNegative
            : Resource.Attribute.colorNeutral;

        return _view.GetMaterialColor(attribute);
    }
}
