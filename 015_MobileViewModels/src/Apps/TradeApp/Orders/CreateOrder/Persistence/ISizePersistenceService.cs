/*
 * Marks a size persistence object whose only declared duty is to be disposed.
 */
using System;
using Mobile.Domain.Context;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Apps.TradeApp.Orders.Sizes;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Persistence
{
    public interface ISizePersistenceService : IDisposable
    {
    }
}
