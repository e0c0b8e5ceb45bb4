/*
 * Turns one set of symbol, account and session parameters into trading permissions and a display
 * state. The constructor computes the permissions that don't depend on trade side, plus the
 * SymbolState, once and stores them, so the object is a fixed snapshot. Methods that take a
 * TradeSide recompute from the stored parameters on each call. The private helpers are shared
 * building blocks: symbol enabled and subscribed, trader access rights, the limited-risk
 * guaranteed stop loss rule, and short selling.
 */
using Mobile.Domain.Symbols;
using Mobile.Domain.Traders;

namespace Mobile.Domain.Symbols.SymbolStatus;

public sealed class SymbolStatus : ISymbolStatus
{
    private readonly ISymbolStatusParams _symbolStatusParams;

    public SymbolStatus(ISymbolStatusParams symbolStatusParams)
    {
        _symbolStatusParams = symbolStatusParams;
        // Each mode flag is true for exactly one TradingMode value, so at most one of these three
        // is set.
        IsFullAccessTradingMode = _symbolStatusParams.SymbolTradingMode == TradingMode.FullAccess;
        IsCloseOnlyTradingMode = _symbolStatusParams.SymbolTradingMode == TradingMode.CloseOnly;
        IsDisabledWithPendingOrderExecutionTradingMode = _symbolStatusParams.SymbolTradingMode == TradingMode.DisabledWithPendingOrderExecution;
        IsMarketOpen = _symbolStatusParams.IsMarketOpen;
        IsShortTradingEnabled = _symbolStatusParams.IsSymbolShortSellingEnabled;
        IsGuaranteedStopLossAllowed = symbolStatusParams.IsSymbolGuaranteedStopLossAllowed;
        // These calls read the flags assigned above, so they must stay after them. Moved earlier,
        // they would see false and deny everything.
        IsPendingOrderModificationAllowed = GetIsPendingOrderModificationAllowed();
        IsPendingOrderCancelAllowed = GetIsPendingOrderCancelAllowed();
        IsMarketOrderCloseAllowed = GetIsMarketOrderCloseAllowed();
        SymbolState = GetSymbolState();
    }

    private bool IsFullAccessTradingMode { get; }
    private bool IsShortTradingEnabled { get; }
    private bool IsGuaranteedStopLossAllowed { get; }
    private bool IsDisabledWithPendingOrderExecutionTradingMode { get; }
    private bool IsCloseOnlyTradingMode { get; }
    public SymbolState SymbolState { get; }
    public SymbolStatusIcon SymbolStatusIcon => SymbolState.ToSymbolStatusIcon();
    /// <summary>
    /// Null means the session state is unknown. Permission checks test == true and so treat null as
    /// closed, while GetSymbolStateRegardlessTraderAccountAccessRights can report Unknown.
    /// </summary>
    public bool? IsMarketOpen { get; }
    public bool IsPendingOrderCancelAllowed { get; }
    public bool IsPendingOrderModificationAllowed { get; }
    public bool IsMarketOrderCloseAllowed { get; }

    /// <summary>
    /// Beyond the shared creation checks and an open market, a buy needs a received ask and a sell
    /// needs a received bid. For example, a sell with no bid yet returns false even when every
    /// other check passes.
    /// </summary>
    public bool IsMarketOrderCreationAllowed(TradeSide tradeSide)
    {
        if (GetIsAnyOrderCreationAllowed() && IsShortSellingEnabledOrTradeSideIsBuy(tradeSide) && IsMarketOpen == true)
        {
            return _symbolStatusParams.IsAskReceived && tradeSide == TradeSide.Buy ||
                   _symbolStatusParams.IsBidReceived && tradeSide == TradeSide.Sell;
        }

        return false;
    }

    /// <summary>
    /// Unlike market orders, pending orders need neither an open market nor received prices.
    /// </summary>
    public bool IsPendingOrderCreationAllowed(TradeSide tradeSide) => GetIsAnyOrderCreationAllowed() && IsShortSellingEnabledOrTradeSideIsBuy(tradeSide);
    /// <summary>
    /// Reverse is refused for any limited-risk account, even when guaranteed stop loss is allowed.
    /// Its side check accepts Sell, rather than Buy, when short selling is off.
    /// </summary>
    public bool IsMarketOrderReverseAllowed(TradeSide tradeSide) => !_symbolStatusParams.IsLimitedRiskAccount && AreCommonMarketOrderModificationEnabled() && IsShortSellingEnabledOrTradeSideIsSell(tradeSide);
    public bool IsMarketOrderModificationAllowed(TradeSide tradeSide) => AreCommonMarketOrderModificationEnabled() && GetIsGslEnabledOrAccountIsNotLimitedRisk() && IsShortSellingEnabledOrTradeSideIsBuy(tradeSide);

    /// <summary>
    /// Allowed in the full access, close only and disabled-with-pending-execution modes, when the
    /// close checks pass and the market is known to be open.
    /// </summary>
    private bool GetIsMarketOrderCloseAllowed()
    {
        if ((IsFullAccessTradingMode || IsCloseOnlyTradingMode || IsDisabledWithPendingOrderExecutionTradingMode)
            && AreCommonToCloseOrderEnabled() && IsMarketOpen == true)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Needs neither an open market nor an enabled symbol, only a mode other than fully disabled
    /// plus the close checks.
    /// </summary>
    private bool GetIsPendingOrderCancelAllowed()
        => _symbolStatusParams.SymbolTradingMode is not TradingMode.FullyDisabled
           && AreCommonToCloseOrderEnabled();

    /// <summary>
    /// Needs full trader rights, since close-only rights are not enough, but it does not need an
    /// open market.
    /// </summary>
    private bool GetIsPendingOrderModificationAllowed()
    {
        if ((IsFullAccessTradingMode || _symbolStatusParams.SymbolTradingMode == TradingMode.DisabledWithPendingOrderExecution)
            && IsFullAccessTraderAccessRightsOrAccessRightsMustBeIgnored() && GetIsGslEnabledOrAccountIsNotLimitedRisk())
        {
            return IsSymbolModelEnabledAndSubscribeForQuotes();
        }

        return false;
    }

    private bool GetIsAnyOrderCreationAllowed()
        => IsSymbolModelEnabledAndSubscribeForQuotes()
        && IsFullAccessTradingMode
        && IsFullAccessTraderAccessRightsOrAccessRightsMustBeIgnored()
        && GetIsGslEnabledOrAccountIsNotLimitedRisk();

    // For LR account you can open position only with attached GSL
    private bool GetIsGslEnabledOrAccountIsNotLimitedRisk() => !_symbolStatusParams.IsLimitedRiskAccount || IsGuaranteedStopLossAllowed;

    private bool IsShortSellingEnabledOrTradeSideIsSell(TradeSide tradeSide)
        => _symbolStatusParams.IsSymbolShortSellingEnabled || tradeSide == TradeSide.Sell;

    private bool IsShortSellingEnabledOrTradeSideIsBuy(TradeSide tradeSide)
        => _symbolStatusParams.IsSymbolShortSellingEnabled || tradeSide == TradeSide.Buy;

    private bool IsFullAccessTraderAccessRightsOrAccessRightsMustBeIgnored()
        => _symbolStatusParams.TraderAccessRights == TraderAccessRights.FullAccess
           || _symbolStatusParams.IgnoreTraderAccessRights;

    /// <summary>
    /// Widens the rights check to close-only accounts. Only the close-side checks use it.
    /// </summary>
    private bool IsFullAccessOrCloseOnlyTraderAccessRightsOrAccessRightsMustBeIgnored()
        => IsFullAccessTraderAccessRightsOrAccessRightsMustBeIgnored() ||
           _symbolStatusParams.TraderAccessRights == TraderAccessRights.CloseOnly;

    private bool IsSymbolModelEnabledAndSubscribeForQuotes()
        => _symbolStatusParams.SymbolSubscribeForQuotes && _symbolStatusParams.IsSymbolEnabled;

    private bool AreCommonMarketOrderModificationEnabled()
        => IsSymbolModelEnabledAndSubscribeForQuotes()
           && IsMarketOpen == true
           && IsFullAccessTradingMode
           && IsFullAccessTraderAccessRightsOrAccessRightsMustBeIgnored();

    /// <summary>
    /// Checks the quote subscription but not IsSymbolEnabled, so close and cancel can still pass
    /// for a disabled symbol.
    /// </summary>
    private bool AreCommonToCloseOrderEnabled()
        => _symbolStatusParams.SymbolSubscribeForQuotes
           && IsFullAccessOrCloseOnlyTraderAccessRightsOrAccessRightsMustBeIgnored()
           && GetIsGslEnabledOrAccountIsNotLimitedRisk();

    /// <summary>
    /// Precedence: a disabled symbol is NotApplicable, and an unsubscribed one is FullyDisabled,
    /// before account rights are looked at. After that, restricted accounts decide the state unless
    /// rights are ignored, and FullAccess or any other rights value falls through to the mode-based
    /// result.
    /// </summary>
    private SymbolState GetSymbolState()
    {
        if (!_symbolStatusParams.IsSymbolEnabled)
        {
            return SymbolState.NotApplicable;
        }

        if (!_symbolStatusParams.SymbolSubscribeForQuotes)
        {
            return SymbolState.FullyDisabled;
        }

        if (!_symbolStatusParams.IgnoreTraderAccessRights)
        {
            switch (_symbolStatusParams.TraderAccessRights)
            {
                case TraderAccessRights.CloseOnly:
                    return GetSymbolStateForCloseOnlyTraderAccessRightsAccount();

                case TraderAccessRights.TradingDisabled:
                case TraderAccessRights.LoginDisabled:
                    return SymbolState.FullyDisabledForAccount;
            }
        }

        return GetSymbolStateRegardlessTraderAccountAccessRights();
    }

    /// <summary>
    /// Maps the symbol mode for a close-only account. FullAccess and any unlisted mode take the
    /// default arm. A null market-open value gives the closed variant, never Unknown.
    /// </summary>
    private SymbolState GetSymbolStateForCloseOnlyTraderAccessRightsAccount()
    {
        return _symbolStatusParams.SymbolTradingMode switch
        {
            TradingMode.FullyDisabled => SymbolState.FullyDisabled,
            TradingMode.CloseOnly => IsMarketOpen == true ? SymbolState.CloseOnlyAndMarketOpen : SymbolState.CloseOnlyAndMarketClose,
            TradingMode.DisabledWithPendingOrderExecution => SymbolState.CloseOnlyForAccountAndDisabledWithPendingsExecution,
            _ => IsMarketOpen == true ? SymbolState.CloseOnlyForAccountAndMarketOpen : SymbolState.CloseOnlyForAccountAndMarketClose
        };
    }

    /// <summary>
    /// Checks run in this order: disabling modes, then the limited-risk rule, then an unknown
    /// session, then open or closed, split by close-only mode and short selling. Example:
    /// FullAccess mode, not limited risk, market open and short selling off gives
    /// ShortTradingDisabledAndMarketOpen.
    /// </summary>
    private SymbolState GetSymbolStateRegardlessTraderAccountAccessRights()
    {
        switch (_symbolStatusParams.SymbolTradingMode)
        {
            case TradingMode.DisabledWithPendingOrderExecution:
                return SymbolState.TradingDisabledWithPendingsExecution;

            case TradingMode.FullyDisabled:
                return SymbolState.FullyDisabled;
        }

        if (_symbolStatusParams.IsLimitedRiskAccount && !IsGuaranteedStopLossAllowed)
        {
            return SymbolState.DisabledForLr;
        }

        if (IsMarketOpen == null)
        {
            return SymbolState.Unknown;
        }

        if (IsMarketOpen == true)
        {
            if (_symbolStatusParams.SymbolTradingMode != TradingMode.CloseOnly)
            {
                return IsShortTradingEnabled ? SymbolState.TradingEnabledAndMarketOpen : SymbolState.ShortTradingDisabledAndMarketOpen;
            }

            return SymbolState.CloseOnlyAndMarketOpen;
        }

        if (_symbolStatusParams.SymbolTradingMode != TradingMode.CloseOnly)
        {
            return IsShortTradingEnabled ? SymbolState.TradingEnabledAndMarketClose : SymbolState.ShortTradingDisabledAndMarketClose;
        }

        return SymbolState.CloseOnlyAndMarketClose;
    }
}
