/*
 * Inputs from which a symbol status is derived. They include an optional market-open flag, the
 * trader's access rights and whether to ignore them, the limited-risk account flag, and whether
 * bid and ask have been received. They also include the symbol's own flags and its trading mode.
 */
using Mobile.Domain.Traders;

namespace Mobile.Domain.Symbols.SymbolStatus
{
    /// <summary>
    /// Параметры для получения статусов
    /// </summary>
    public interface ISymbolStatusParams
    {
        bool? IsMarketOpen { get; }

        TraderAccessRights TraderAccessRights { get; }

        bool IsLimitedRiskAccount { get; }

        bool IgnoreTraderAccessRights { get; }

        bool IsAskReceived { get; }

        bool IsBidReceived { get; }

        bool IsSymbolShortSellingEnabled { get; }

        bool IsSymbolGuaranteedStopLossAllowed { get; }

        TradingMode SymbolTradingMode { get; }

        bool SymbolSubscribeForQuotes { get; }

        bool IsSymbolEnabled { get; }
    }
}
