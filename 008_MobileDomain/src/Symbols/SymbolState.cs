/*
 * Symbol availability states with fixed numeric codes from 0 to 16, with 12 not used. Most states
 * combine a trading mode with whether the market is open or closed, and some are variants that
 * apply at account level.
 */
namespace Mobile.Domain.Symbols
{
    public enum SymbolState
    {
        Unknown = 0,
        Absent = 1,
        NotApplicable = 2,
        TradingEnabledAndMarketOpen = 3,
        TradingEnabledAndMarketClose = 4,
        FullyDisabled = 5,
        TradingDisabledWithPendingsExecution = 6,
        CloseOnlyAndMarketOpen = 7,
        CloseOnlyAndMarketClose = 8,
        ShortTradingDisabledAndMarketOpen = 9,
        ShortTradingDisabledAndMarketClose = 10,
        DisabledForLr = 11,
        FullyDisabledForAccount = 13,
        CloseOnlyForAccountAndMarketOpen = 14,
        CloseOnlyForAccountAndMarketClose = 15,
        CloseOnlyForAccountAndDisabledWithPendingsExecution = 16,
    }
}
