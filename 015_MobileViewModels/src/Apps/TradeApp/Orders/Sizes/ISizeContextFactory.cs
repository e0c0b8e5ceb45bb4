using Mobile.Domain.Context;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.Sizes;

public interface ISizeContextFactory
{
    /// <summary>
    /// A new size context for the symbol, starting at the symbol's default size of the group.
    /// </summary>
    ISizeContext Create(ISymbol symbol, DefaultOrderSizeGroup group);
}
