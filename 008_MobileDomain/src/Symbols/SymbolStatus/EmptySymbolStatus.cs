using Mobile.Domain.Symbols;
using Mobile.Domain.Traders;

namespace Mobile.Domain.Symbols.SymbolStatus;

/// <summary>
/// Status of a symbol that cannot be traded at all, for example one that is missing: it keeps the
/// given state and allows nothing.
/// </summary>
public sealed class EmptySymbolStatus : ISymbolStatus
{
    public EmptySymbolStatus(SymbolState symbolState)
    {
        SymbolState = symbolState;
    }

    public SymbolState SymbolState { get; }

    public SymbolStatusIcon SymbolStatusIcon => SymbolState.ToSymbolStatusIcon();

    public bool? IsMarketOpen => null;

    public bool IsPendingOrderCancelAllowed => false;

    public bool IsPendingOrderModificationAllowed => false;

    public bool IsMarketOrderCloseAllowed => false;

    public bool IsMarketOrderModificationAllowed(TradeSide tradeSide) => false;

    public bool IsMarketOrderReverseAllowed(TradeSide tradeSide) => false;

    public bool IsMarketOrderCreationAllowed(TradeSide tradeSide) => false;

    public bool IsPendingOrderCreationAllowed(TradeSide tradeSide) => false;
}
