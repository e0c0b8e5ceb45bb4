/*
 * Read-only carrier of the symbol, account and session inputs that SymbolStatus reads; it does no
 * checks or derivation.
 */
using Mobile.Domain.Traders;

namespace Mobile.Domain.Symbols.SymbolStatus;

public class SymbolStatusParams : ISymbolStatusParams
{
    /// <summary>
    /// Most parameters are adjacent bools, so a swapped argument still compiles. The order must
    /// match the call in SymbolStatusHeavyValueSource.CalculateValue.
    /// </summary>
    public SymbolStatusParams(TraderAccessRights traderAccessRights,
        bool? isMarketOpen,
        bool isLimitedRiskAccount,
        bool ignoreTraderAccessRights,
        bool isAskReceived,
        bool isBidReceived,
        bool isSymbolShortSellingEnabled,
        bool isSymbolGuaranteedStopLossAllowed,
        TradingMode symbolTradingMode,
        bool symbolSubscribeForQuotes,
        bool isSymbolEnabled)
    {
        TraderAccessRights = traderAccessRights;
        IsMarketOpen = isMarketOpen;
        IsLimitedRiskAccount = isLimitedRiskAccount;
        IgnoreTraderAccessRights = ignoreTraderAccessRights;
        IsAskReceived = isAskReceived;
        IsBidReceived = isBidReceived;
        IsSymbolShortSellingEnabled = isSymbolShortSellingEnabled;
        IsSymbolGuaranteedStopLossAllowed = isSymbolGuaranteedStopLossAllowed;
        SymbolTradingMode = symbolTradingMode;
        SymbolSubscribeForQuotes = symbolSubscribeForQuotes;
        IsSymbolEnabled = isSymbolEnabled;
    }

    public bool IsAskReceived { get; }
    public bool IsBidReceived { get; }
    /// <summary>
    /// Null stands for an unknown session state and is passed through unchanged from the
    /// market-open value source.
    /// </summary>
    public bool? IsMarketOpen { get; }
    public bool IsLimitedRiskAccount { get; }
    public TraderAccessRights TraderAccessRights { get; }
    public bool IgnoreTraderAccessRights { get; }
    public bool IsSymbolShortSellingEnabled { get; }
    public bool IsSymbolGuaranteedStopLossAllowed { get; }
    public TradingMode SymbolTradingMode { get; }
    /// <summary>
    /// Kept apart from IsSymbolEnabled: SymbolStatus needs both to open or modify orders, but only
    /// this one to close market orders and cancel pending ones.
    /// </summary>
    public bool SymbolSubscribeForQuotes { get; }
    public bool IsSymbolEnabled { get; }
}
