/*
 * Disposable value source of recently selected symbols. RecentSymbolsLimit fixes the limit at 20.
 */
using Mobile.Domain.ValueSources;
using System;
using System.Collections.Generic;

namespace Mobile.Domain.Symbols.RecentSymbols
{
    public interface IRecentSymbolSelectorSymbolsValueSource : IValueSourcePerDependency<IReadOnlyCollection<ISymbol>>, IDisposable
    {
        public const int RecentSymbolsLimit = 20;
    }
}
