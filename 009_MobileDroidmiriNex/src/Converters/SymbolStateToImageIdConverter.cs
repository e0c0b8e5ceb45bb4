using Android.Graphics;
using Android.Views;
using Core.Binding.Converters;
using Mobile.Domain.Symbols;
using Mobile.Droid.miriNex.Views.Extensions;

namespace Mobile.Droid.miriNex.Converters;

/// <summary>
/// The status icon of a symbol: open market, closed market, close-only, or disabled; and the
/// colour the icon is tinted with.
/// </summary>
public sealed class SymbolStateToImageIdConverter : ValueConverter<SymbolState, int>
{
    public static readonly SymbolStateToImageIdConverter Instance = new();

    private SymbolStateToImageIdConverter()
    {
    }

    protected override int TypedConvert(SymbolState value, object parameter) => Convert(value);

    public static int Convert(SymbolState state)
    {
        return state switch
        {
            SymbolState.TradingEnabledAndMarketOpen or SymbolState.ShortTradingDisabledAndMarketOpen => Resource.Drawable.ic_symbol_state_open,
            SymbolState.TradingEnabledAndMarketClose or SymbolState.ShortTradingDisabledAndMarketClose => Resource.Drawable.ic_symbol_state_closed,
            SymbolState.CloseOnlyAndMarketOpen or SymbolState.CloseOnlyAndMarketClose
                or SymbolState.CloseOnlyForAccountAndMarketOpen or SymbolState.CloseOnlyForAccountAndMarketClose => Resource.Drawable.ic_symbol_state_close_only,
            _ => Resource.Drawable.ic_symbol_state_disabled
        };
    }

    /// <summary>
    /// Positive for an open market, neutral for a closed one, negative when trading is limited or
    /// off.
    /// </summary>
    public static Color GetIconColor(SymbolState state, View view)
    {
        return view.GetMaterialColor(state switch
        {
            SymbolState.TradingEnabledAndMarketOpen or SymbolState.ShortTradingDisabledAndMarketOpen => Resource.Attribute.colorPositive,
            SymbolState.TradingEnabledAndMarketClose or SymbolState.ShortTradingDisabledAndMarketClose => Resource.Attribute.colorNeutral,
            _ => Resource.Attribute.colorNegative
        });
    }
}
