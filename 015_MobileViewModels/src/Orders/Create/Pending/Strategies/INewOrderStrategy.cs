/*
 * Checks, for a given symbol and proposed price, whether a new pending order may sell or buy at
 * that price.
 */
using System;
using Mobile.Domain.Symbols;

namespace Mobile.ViewModels.Orders.Create.Pending.Strategies
{
    public interface INewOrderStrategy
    {
        Boolean CanSell(ISymbol symbol, Decimal sellPrice);
        Boolean CanBuy(ISymbol symbol, Decimal buyPrice);
    }
}
