using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.Sizes;

/// <summary>
/// The unit in which sizes of the symbol are shown and entered.
/// </summary>
public interface IUISizeKindProvider
{
    UISizeKind GetSizeKind(ISymbol symbol);
}
