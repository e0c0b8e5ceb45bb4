using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.Sizes;

/// <summary>
/// The size a new order of a symbol starts with, remembered per default-size group.
/// </summary>
public interface ISymbolDefaultSizeService
{
    Size GetDefaultSize(ISymbol symbol, DefaultOrderSizeGroup group);

    void SetDefaultSize(ISymbol symbol, DefaultOrderSizeGroup group, Size size);
}
