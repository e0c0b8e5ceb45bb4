/*
 * Blotter entry pairing one pattern result with the symbol model it belongs to.
 */
using Mobile.Domain.Autochartist;
using Mobile.Domain.Symbols;

namespace Mobile.Domain.Blotter.Events
{
    public interface IAutochartistBlotterItem : IBlotterItem
    {
        IAutochartist Autochartist { get; }
        ISymbol SymbolModel { get; }
    }
}
