/*
 * Counterpart of the lot contract for stakes, with the same per-symbol, per-group decimal defaults
 * read with a try pattern.
 */
using Core.Container;
using Core.Tools.Application.Instrumentation.Log;
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Orders.Create.Persistence;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Persistence;

public interface INewOrdersStakePersistenceService : Mobile.ViewModels.Orders.Create.Persistence.INewOrdersPersistenceService
{
    bool TryGetDefaultValueFor(ISymbol symbol, DefaultOrderSizeGroup group, out decimal value);
    void SetDefaultValue(ISymbol symbol, DefaultOrderSizeGroup group, decimal value);
}
