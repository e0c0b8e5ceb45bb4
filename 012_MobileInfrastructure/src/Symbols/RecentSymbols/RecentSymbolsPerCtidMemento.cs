/*
 * Concrete memento and map types that fit the per-broker recent-symbols memento into the
 * PerCtidMementoBase machinery.
 */
using Mobile.Domain.Persistence;

namespace Mobile.Infrastructure.Symbols.RecentSymbols
{
    public class RecentSymbolsPerCtidMemento : PerCtidMementoBase<RecentSymbolsPerBrokerMemento>
    {
    }

    public class RecentSymbolsPerCtidMementoMap : PerCtidMementoBaseMap<RecentSymbolsPerCtidMemento, RecentSymbolsPerBrokerMemento>
    {
    }
}
