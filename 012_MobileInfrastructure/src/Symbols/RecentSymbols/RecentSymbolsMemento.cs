/*
 * Stores one ordered list of recent symbol names, with a mapper map that reads and writes that
 * list.
 */
using Core.Mapper.Configuration;

namespace Mobile.Infrastructure.Symbols.RecentSymbols;

public class RecentSymbolsMemento
{
    public List<string> Symbols { get; set; } = [];
}

public class RecentSymbolsMementoMap : ClassMap<RecentSymbolsMemento>
{
    public RecentSymbolsMementoMap()
    {
        Map(nameof(RecentSymbolsMemento.Symbols), m => m.Symbols, (t, value) => t.Symbols = value);
    }
}
