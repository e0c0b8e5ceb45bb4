using Android.Graphics;
using Android.Views;
using Core.Binding.Converters;
using Mobile.Domain.Symbols;
using Mobile.Droid.miriNex.Views.Extensions;

namespace Mobile.Droid.miriNex.Converters;

/// <summary>
/// Text colour of a symbol's name: the normal text colour while the symbol can be traded, the
/// dimmed one while trading is off, closed or close-only. The view (given as the parameter) supplies
/// the theme.
/// </summary>
public sealed class SymbolStateToTextColorConverter : ValueConverter<SymbolState, Color>
{
    public static readonly SymbolStateToTextColorConverter Instance = new();

    private SymbolStateToTextColorConverter()
    {
    }

    protected override Color TypedConvert(SymbolState value, object parameter) => ConvertStatic(value, (View)parameter, null);

    public static Color ConvertStatic(SymbolState state, View view, object parameter)
    {
        var isTradable = state is SymbolState.TradingEnabledAndMarketOpen or SymbolState.ShortTradingDisabledAndMarketOpen;
        return view.GetMaterialColor(isTradable ? Resource.Attribute.colorOnSurface : Resource.Attribute.colorOnSurfaceVariant);
    }
}
