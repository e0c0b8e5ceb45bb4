/*
 * Current availability of a symbol: its state, its icon and an optional market-open flag, plus
 * checks for cancelling and modifying pending orders and for closing market orders. The checks for
 * creating, modifying and reversing orders take the trade side.
 */
using Mobile.Domain.Traders;

namespace Mobile.Domain.Symbols.SymbolStatus
{
    public interface ISymbolStatus
    {
        SymbolState SymbolState { get; }

        SymbolStatusIcon SymbolStatusIcon { get; }

        bool? IsMarketOpen { get; }

        bool IsPendingOrderCancelAllowed { get; }

        bool IsPendingOrderModificationAllowed { get; }

        bool IsMarketOrderCloseAllowed { get; }

        bool IsMarketOrderModificationAllowed(TradeSide tradeSide);

        bool IsMarketOrderReverseAllowed(TradeSide tradeSide);

        bool IsMarketOrderCreationAllowed(TradeSide tradeSide);

        bool IsPendingOrderCreationAllowed(TradeSide tradeSide);
    }
}
