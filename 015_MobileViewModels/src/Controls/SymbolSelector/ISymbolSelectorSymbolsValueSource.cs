/*
 * Per-dependency value source of selector symbols that also lists the names of symbols that
 * failed.
 */
using Mobile.Domain.Symbols;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Controls.SymbolSelector
{
    public interface ISymbolSelectorSymbolsValueSource : IValueSourcePerDependency<IReadOnlyCollection<ISymbol>>
    {
        IReadOnlyCollection<string> FailedSymbols { get; }
    }
}
