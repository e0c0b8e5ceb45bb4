/*
 * Broker news item that carries a full symbol model and a trade side, rather than a symbol name
 * string.
 */
using Mobile.Domain.Blotter.Events.FxStreetNews;
using Mobile.Domain.Symbols;
using Mobile.Domain.Traders;

namespace Mobile.Domain.Blotter.Events.BrokerMessages
{
    public interface IBrokerMessageCreateNewOrderItem : IBrokerMessageNewsItem
    {
        ISymbol SymbolModel { get; }
        TradeSide TradeSide { get; }
    }
}
