/*
 * Resolves a trend direction to a color from the given view. Up, Down and Flat use the same ids
 * that TradeSideToColorResourceIdConverter uses for Buy, Sell and the disabled state.
 */
using System;
using Android.Graphics;
using Android.Views;
using Core.Binding.Converters;
using Mobile.Domain.Symbols.Trend;
using Mobile.Droid.miriNex.Views.Extensions;

namespace Mobile.Droid.miriNex.Converters;

public sealed class TrendDirectionToColorConverter : ValueConverter<TrendDirection, Color>
{
    private readonly View _view;

    public TrendDirectionToColorConverter(View view) => _view = view;

    protected override Color TypedConvert(TrendDirection value, object parameter)
    {
        // An enum value outside the three cases throws before the view is asked for a color.
        var attrRes = value switch
        {
            TrendDirection.Up => 2130903323,
            TrendDirection.Down => 2130903302,
            TrendDirection.Flat => 2130903318,
            _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
        };

        return _view.GetMaterialColor(attrRes);
    }
}
