/*
 * Works out a default order size for a symbol in a given group: a value stored by the persistence
 * service is used first, otherwise the subclass default. Either one is clamped to the subclass's
 * constraints and then turned into a Size. Saving turns the Size back into a decimal and stores it
 * without clamping.
 */
using Mobile.Domain.Sizes;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Orders.Create.Persistence;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Persistence;

public abstract class AbstractDefaultSizeService : IDefaultSizeService
{
    private readonly INewOrdersPersistenceService _persistenceService;

    protected AbstractDefaultSizeService(INewOrdersPersistenceService persistenceService)
    {
        _persistenceService = persistenceService;
    }

    public Size GetDefaultSizeForSymbol(ISymbol symbolModel, DefaultOrderSizeGroup group)
    {
        if (!_persistenceService.TryGetDefaultValueFor(symbolModel, group, out var value))
        {
            value = GetDefaultSize(symbolModel);
        }

        var constraints = GetConstraints(symbolModel);
        // Clamping happens on every read, stored values included. With Min 0.01 and Max 100, a
        // stored 250 gives 100 and a stored 0 gives 0.01. If Min were above Max, Max would win,
        // because Math.Min is applied last.
        var clampedValue = Math.Min(Math.Max(constraints.Min, value), constraints.Max);
        return FromValueToSize(clampedValue, symbolModel);
    }

    public void SetDefaultSizeForSymbol(ISymbol symbolModel, DefaultOrderSizeGroup group, Size size)
    {
        _persistenceService.SetDefaultValue(symbolModel, group, FromSizeToValue(size));
    }

    protected abstract decimal GetDefaultSize(ISymbol symbolModel);

    protected abstract ISizeConstraints GetConstraints(ISymbol symbolModel);
    
    protected abstract Size FromValueToSize(decimal value, ISymbol symbolModel);
    
    protected abstract decimal FromSizeToValue(Size size);
}
