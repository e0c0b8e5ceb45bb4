/*
 * Decides whether the symbol-status message is shown on the create-order screen. Visibility comes
 * only from the current state of the injected symbol-status source, mapped one state at a time to
 * true or false. Construction, and the status source itself, come from the shared status-message
 * base.
 */
using System;
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Localization;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Apps.TradeApp.SymbolOverview;
using Mobile.ViewModels.Symbols.Status;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder;

[Export(InstanceKind.Factory, typeof(ISymbolStatusMessageForCreateOrderViewModel))]
public sealed class SymbolStatusMessageForCreateOrderViewModel : SymbolStatusMessageViewModel,
    ISymbolStatusMessageForCreateOrderViewModel
{
    /// <summary>
    /// Adds no state of its own; the symbol context, status source factory and culture service all
    /// go to the base view model.
    /// </summary>
    public SymbolStatusMessageForCreateOrderViewModel(
        ISymbolContext symbolContext,
        Func<ISymbolContext, ISymbolStatusValueSource> symbolStatusValueSourceFactory,
        ICurrentCultureService currentCultureService)
        : base(symbolContext,
            symbolStatusValueSourceFactory,
            currentCultureService)
    {
    }

    /// <summary>
    /// Every SymbolState needs an arm here. An unlisted value throws ArgumentOutOfRangeException,
    /// so adding a state to the enum means adding it here. ShortTradingDisabledAndMarketOpen shows the
    /// message; TradingEnabledAndMarketOpen and the account's own states do not.
    /// </summary>
    protected override bool CalculateIfMessageVisibleFromStatus()
    {
        // States about the market or the symbol in general mostly return true: for example
        // CloseOnlyAndMarketOpen or FullyDisabled show the message. The account-specific states,
        // DisabledForLr and TradingEnabledAndMarketOpen return false.
        return SymbolStatusContextValueSource.Value.SymbolState switch
        {
            SymbolState.NotApplicable => true,
            SymbolState.TradingEnabledAndMarketClose => true,
            SymbolState.CloseOnlyAndMarketOpen => true,
            SymbolState.FullyDisabled => true,
            SymbolState.Absent => true,
            SymbolState.ShortTradingDisabledAndMarketClose => true,
            SymbolState.CloseOnlyAndMarketClose => true,
            SymbolState.Unknown => true,
            SymbolState.FullyDisabledForAccount => false,
            SymbolState.ShortTradingDisabledAndMarketOpen => true,
            SymbolState.TradingDisabledWithPendingsExecution => true,
            SymbolState.TradingEnabledAndMarketOpen => false,
            SymbolState.CloseOnlyForAccountAndMarketOpen => false,
            SymbolState.DisabledForLr => false,
            SymbolState.CloseOnlyForAccountAndMarketClose => false,
            SymbolState.CloseOnlyForAccountAndDisabledWithPendingsExecution => false,
            _ => throw new ArgumentOutOfRangeException(),
        };
    }
}
