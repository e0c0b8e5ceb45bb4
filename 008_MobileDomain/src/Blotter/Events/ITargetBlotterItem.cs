/*
 * Blotter entry pairing one trading signal target with the symbol model it applies to.
 */
using Mobile.Domain.Symbols;
using Mobile.Domain.Trading.Signals.Common;

namespace Mobile.Domain.Blotter.Events
{
    public interface ITargetBlotterItem : IBlotterItem
    {
        ITradingCentralTarget TradingCentralTarget { get; }
        ISymbol SymbolModel { get; }
    }
}
