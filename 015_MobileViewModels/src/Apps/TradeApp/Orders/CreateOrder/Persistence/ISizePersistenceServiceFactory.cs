/*
 * Creates a size persistence service bound to one ticket's size and symbol contexts. The result is
 * disposable, so the caller disposes it.
 */
using System;
using Core.Container;
using Mobile.Domain.Context;
using Mobile.ViewModels.Apps.TradeApp.Orders.Sizes;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Persistence
{
    public interface ISizePersistenceServiceFactory
    {
        ISizePersistenceService Create(ISizeContext sizeContext, ISymbolContext symbolContext);
    }
}
