using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Apps.TradeApp.Orders.EntryPrices;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Pending;

/// <summary>
/// The entered price of a pending order ticket, followed from its entry price context; null while none is entered.
/// </summary>
public sealed class EntryPriceContextValueSource : ValueSourcePerDependency<decimal?>, IEntryPriceValueSource
{
    private readonly IEntryPriceContext _entryPriceContext;

    public EntryPriceContextValueSource(IEntryPriceContext entryPriceContext)
    {
        _entryPriceContext = entryPriceContext;
        _entryPriceContext.ValueChanged += Invalidate;
    }

    protected override decimal? CalculateValue() => _entryPriceContext.Value.Value;

    public override void Dispose()
    {
        _entryPriceContext.ValueChanged -= Invalidate;
        base.Dispose();
    }
}
