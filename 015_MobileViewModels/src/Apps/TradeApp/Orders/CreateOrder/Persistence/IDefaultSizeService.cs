/*
 * Declares reading and storing a default order size as a Size, per symbol and per order size
 * group.
 */
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Orders.Create.Persistence;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Persistence;

public interface IDefaultSizeService
{
    Size GetDefaultSizeForSymbol(ISymbol symbolModel, DefaultOrderSizeGroup group);
    void SetDefaultSizeForSymbol(ISymbol symbolModel, DefaultOrderSizeGroup group, Size size);
}
