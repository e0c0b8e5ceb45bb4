/*
 * Wraps a daily change value source in a new DailyChangeValueSourceViewModel; as a stateless
 * singleton it keeps no reference to the source it is given.
 */
using Core.Container;
using Mobile.Domain.Symbols;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.DailyChange;

[Export(InstanceKind.Singleton, typeof(IDailyChangeValueSourceViewModelFactory))]
public sealed class DailyChangeValueSourceViewModelFactory : IDailyChangeValueSourceViewModelFactory
{
    public IDailyChangeValueSourceViewModel Create(IValueSourcePerDependency<PriceDeviation?> dailyChangeValueSource)
    {
        return new DailyChangeValueSourceViewModel(dailyChangeValueSource);
    }
}
