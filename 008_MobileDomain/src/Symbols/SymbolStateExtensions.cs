/*
 * Maps the SymbolState enum to UI meanings: a status icon, a localized tooltip, and two checks for
 * disabled and market-break states. Each switch groups the same states differently, so a new
 * SymbolState member has to be placed in every switch. The icon and tooltip switches throw for
 * unlisted values, while the boolean checks treat them as false.
 */
using System;
using Mobile.Domain.Symbols.SymbolStatus;
using Mobile.LocalizedStrings;

namespace Mobile.Domain.Symbols
{
    public static class SymbolStateExtensions
    {
        /// <summary>
        /// Icon grouping: states without usable info are Unknown, closed-market states are
        /// MarketBreak, and disabled ones are Closed.
        /// </summary>
        public static SymbolStatusIcon ToSymbolStatusIcon(this SymbolState symbolState)
        {
            switch (symbolState)
            {
                // Missing or not-applicable states share the unknown icon rather than a closed
                // one.
                case SymbolState.Unknown:
                case SymbolState.Absent:
                case SymbolState.NotApplicable:
                    return SymbolStatusIcon.Unknown;
                case SymbolState.TradingEnabledAndMarketOpen:
                    return SymbolStatusIcon.Open;
                // Any closed-market state shows as a break, whatever the trading permission.
                case SymbolState.TradingEnabledAndMarketClose:
                case SymbolState.CloseOnlyAndMarketClose:
                case SymbolState.ShortTradingDisabledAndMarketClose:
                case SymbolState.CloseOnlyForAccountAndMarketClose:
                    return SymbolStatusIcon.MarketBreak;
                case SymbolState.FullyDisabled:
                case SymbolState.DisabledForLr:
                case SymbolState.FullyDisabledForAccount:
                    return SymbolStatusIcon.Closed;
                case SymbolState.TradingDisabledWithPendingsExecution:
                case SymbolState.CloseOnlyForAccountAndDisabledWithPendingsExecution:
                    return SymbolStatusIcon.PendingOrdersAvailable;
                case SymbolState.CloseOnlyAndMarketOpen:
                case SymbolState.CloseOnlyForAccountAndMarketOpen:
                    return SymbolStatusIcon.ClosingOnly;
                case SymbolState.ShortTradingDisabledAndMarketOpen:
                    return SymbolStatusIcon.LongOnly;
                // An unlisted value throws instead of falling back to an icon.
                default:
                    throw new ArgumentOutOfRangeException(nameof(symbolState));
            }
        }

        /// <summary>
        /// A null status yields a null tooltip instead of throwing.
        /// </summary>
        public static string? ToToolTip(this ISymbolStatus? symbolStatus)
        {
            if (symbolStatus == null)
            {
                return null;
            }
            return ToToolTip(symbolStatus.SymbolState);
        }

        /// <summary>
        /// This grouping differs from the icon grouping. For example, NotApplicable shows the
        /// Unknown icon but the disabled text, and CloseOnlyAndMarketClose shows MarketBreak but
        /// also the disabled text.
        /// </summary>
        public static string ToToolTip(this SymbolState symbolState)
        {
            switch (symbolState)
            {
                case SymbolState.Unknown:
                    return MobileStrings.Unknown;
                case SymbolState.Absent:
                    return MobileStrings.Trading_TheSymbolsAbsentOrLoadingNow;
                case SymbolState.NotApplicable:
                case SymbolState.FullyDisabled:
                case SymbolState.TradingDisabledWithPendingsExecution:
                case SymbolState.CloseOnlyAndMarketOpen:
                case SymbolState.CloseOnlyAndMarketClose:
                case SymbolState.CloseOnlyForAccountAndDisabledWithPendingsExecution:
                    return MobileStrings.Trading_TradingForThisSymbolIsDisabled;
                case SymbolState.TradingEnabledAndMarketOpen:
                    return MobileStrings.Trading_TheSymbolIsOpenForTrading;
                case SymbolState.TradingEnabledAndMarketClose:
                case SymbolState.ShortTradingDisabledAndMarketClose:
                case SymbolState.CloseOnlyForAccountAndMarketClose:
                    return MobileStrings.Trading_TheMarketForThisSymbolIsClosed;
                case SymbolState.ShortTradingDisabledAndMarketOpen:
                    return MobileStrings.Trading_ShortTradingForThisSymbolIsDisabled;
                case SymbolState.DisabledForLr:
                    return MobileStrings.Trading_LrAccountsAreNotSupportedForThisMarket;
                case SymbolState.FullyDisabledForAccount:
                    return MobileStrings.Trading_TradingForThisAccountIsDisabled;
                case SymbolState.CloseOnlyForAccountAndMarketOpen:
                    return MobileStrings.Trading_CloseOnlyForAccount;
                default:
                    throw new ArgumentOutOfRangeException(nameof(symbolState));
            }
        }

        /// <summary>
        /// For example, TradingEnabledAndMarketClose is true as a break, and
        /// TradingDisabledWithPendingsExecution is false.
        /// </summary>
        public static bool IsSymbolDisabledOrMarketBreak(this SymbolState symbolState)
        {
            return symbolState.IsSymbolDisabled() || symbolState.IsMarketBreak();
        }

        /// <summary>
        /// The same six states that map to the Unknown or Closed icons.
        /// </summary>
        public static bool IsSymbolDisabled(this SymbolState symbolState)
        {
            switch (symbolState)
            {
                case SymbolState.Unknown:
                case SymbolState.Absent:
                case SymbolState.NotApplicable:
                case SymbolState.FullyDisabled:
                case SymbolState.DisabledForLr:
                case SymbolState.FullyDisabledForAccount:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The same four states that map to the MarketBreak icon; it is private, so it is only
        /// reached through IsSymbolDisabledOrMarketBreak.
        /// </summary>
        private static bool IsMarketBreak(this SymbolState symbolState)
        {
            switch (symbolState)
            {
                case SymbolState.TradingEnabledAndMarketClose:
                case SymbolState.CloseOnlyAndMarketClose:
                case SymbolState.ShortTradingDisabledAndMarketClose:
                case SymbolState.CloseOnlyForAccountAndMarketClose:
                    return true;
                default:
                    return false;
            }
        }
    }
}
