/*
 * Abstract map that registers SlippageInPipsDecimal and IsEnabled for any
 * MarketRangeViewModelMemento subtype, each under its property name. The new() constraint requires
 * every subtype to have a public parameterless constructor. Derived maps such as
 * QuickTradeMarketRangeMementoMap inherit both registrations.
 */
using Core.Mapper.Configuration;
using Mobile.Domain.Persistence;

namespace Mobile.ViewModels.Persistence.Mementoes
{
    public abstract class MarketRangeViewModelMementoMap<TMemento> : ClassMap<TMemento>
        where TMemento : MarketRangeViewModelMemento, new()
    {
        protected MarketRangeViewModelMementoMap()
        {
            Map(nameof(MarketRangeViewModelMemento.SlippageInPipsDecimal),
                t => t.SlippageInPipsDecimal,
                (t, value) => t.SlippageInPipsDecimal = value);

            Map(nameof(MarketRangeViewModelMemento.IsEnabled),
                t => t.IsEnabled,
                (t, value) => t.IsEnabled = value);
        }
    }
}
