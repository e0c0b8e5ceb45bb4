/*
 * Maps each ActionButtonType to a drawable resource id for the floating button, used through the
 * shared Instance. A type without a case throws ArgumentOutOfRangeException, so adding a button
 * type needs a new arm here.
 */
using System;
using Core.Binding.Converters;
using Mobile.ViewModels.Controls.ActionButton;

namespace Mobile.Droid.miriNex.Converters;

/// <summary>
/// Maps the global action button's type to the icon of the main activity's floating button.
/// </summary>
public sealed class FloatingButtonTypeToImageConverter : ValueConverter<ActionButtonType, int>
{
    /// <summary>
    /// The constructor is not private here, so callers can still create instances of their own
    /// besides this shared one.
    /// </summary>
    public static readonly FloatingButtonTypeToImageConverter Instance = new();

    protected override int TypedConvert(ActionButtonType value, object parameter)
        => value switch
        {
            ActionButtonType.CreateOrder => Resource.Drawable.fab_create_order,
            ActionButtonType.SetPriceAlert => Resource.Drawable.fab_set_price_alert,
            ActionButtonType.AddIndicator => Resource.Drawable.fab_add_indicator,
            ActionButtonType.AddDrawing => Resource.Drawable.fab_add_drawing,
            ActionButtonType.AddNewsFilter => Resource.Drawable.fab_add_news_filter,
            ActionButtonType.AddChart => Resource.Drawable.fab_add_chart,
            _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
        };
}
