/*
 * Colors a nullable decimal by sign through the view's GetMaterialColor. Positive and negative
 * values get fixed ids, while zero and null use a fallback id.
 */
using Android.Graphics;
using Core.Binding.Converters;
using Mobile.Droid.miriNex.Views.Extensions;

namespace Mobile.Droid.miriNex.Converters;

public sealed class ValueSignToColorConverter : ValueConverter<decimal?, Color>
{
    private readonly Android.Views.View _view;

    public ValueSignToColorConverter(Android.Views.View view) => _view = view;

    protected override Color TypedConvert(decimal? value, object parameter) => _view.GetMaterialColor(GetAttribute(value, parameter));

    private static int GetAttribute(decimal? value, object parameter)
    {
        var temporaryAttribute = 2130903318;

        // A non-null parameter replaces the fallback and must be a boxed int, or the cast throws
        // InvalidCastException. For example, a value of 0 or null with parameter 5 resolves id 5.
        if (parameter != null)
        {
            temporaryAttribute = (int)parameter;
        }

        return value switch
        {
            > decimal.Zero => 2130903324,
            < decimal.Zero => 2130903303,
            _ => temporaryAttribute
        };
    }
}
