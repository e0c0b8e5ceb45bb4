/*
 * In the lot version, the decimal that is stored and clamped is a Size's Quantity. The bounds come
 * from the symbol's LotsConstraints, and a Size is rebuilt from that quantity and the symbol's
 * LotSize.
 */
using Core.Container;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Persistence;

[Export(As = typeof(ILotDefaultSizeService))]
public class LotDefaultSizeService : AbstractDefaultSizeService, ILotDefaultSizeService
{
    public LotDefaultSizeService(INewOrdersLotPersistenceService persistenceService) : base(persistenceService)
    {
    }

    protected override decimal GetDefaultSize(ISymbol symbolModel)
    {
        // For example, Min 50 and LotSize 100 give 0.5, which is raised to the floor of 1.
        return Math.Max(decimal.One, GetConstraints(symbolModel).Min / symbolModel.LotSize);
    }

    protected override ISizeConstraints GetConstraints(ISymbol symbolModel)
    { 
        return symbolModel.LotsConstraints;
    }

    protected override Size FromValueToSize(decimal value, ISymbol symbolModel)
    {
        return Size.FromQuantity(value, symbolModel.LotSize);      
    }

    protected override decimal FromSizeToValue(Size size)
    {
        return size.Quantity;
    }
}
