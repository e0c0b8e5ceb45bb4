/*
 * Colors a decimal by sign through the view. Zero and above share the id that
 * ValueSignToColorConverter uses for positive values, and negatives use its negative id.
 */
using Android.Graphics;
using Core.Binding.Converters;
using Mobile.Droid.miriNex.Views.Extensions;

namespace Mobile.Droid.miriNex.Converters;

public sealed class ZeroAndPositiveToGreenNegativeToRedColorConverter : ValueConverter<decimal, Color>
{
    private readonly Android.Views.View _view;

    public ZeroAndPositiveToGreenNegativeToRedColorConverter(Android.Views.View view) => _view = view;

    protected override Color TypedConvert(decimal value, object parameter)
    {
        var colorAttribute = value >= decimal.Zero
            ? 2130903324
            : 2130903303;

        return _view.GetMaterialColor(colorAttribute);
    }
}
