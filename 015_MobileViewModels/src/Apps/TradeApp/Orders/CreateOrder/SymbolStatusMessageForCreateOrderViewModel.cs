using System;
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Localization;
using Mobile.Domain.Symbols;
using Mobile.ViewModels.Apps.TradeApp.SymbolOverview;
using Mobile.ViewModels.Symbols.Status;

namespace Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder;

/// <summary>
/// Status message for the create-order screen. The list of symbol states that show the message
/// differs from the base view model's list.
/// </summary>
[Export(InstanceKind.Factory, typeof(ISymbolStatusMessageForCreateOrderViewModel))]
public sealed class SymbolStatusMessageForCreateOrderViewModel : SymbolStatusMessageViewModel,
    ISymbolStatusMessageForCreateOrderViewModel
{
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
    /// so adding a state to the enum means adding it here. Normal shows the message; Opened does
    /// not.
    /// </summary>
    protected override bool CalculateIfMessageVisibleFromStatus()
    {
        return SymbolStatusContextValueSource.Value.SymbolState switch
        {
            SymbolState.Cancelled => true,
            SymbolState.Closed => true,
            SymbolState.Closing => true,
            SymbolState.Holiday => true,
            SymbolState.Inactive => true,
            SymbolState.Opening => true,
            SymbolState.PreMarket => true,
            SymbolState.Request => true,
            SymbolState.Error => false,
            SymbolState.Normal => true,
            SymbolState.OnlyWaitingOrder => true,
            SymbolState.Opened => false,
            SymbolState.Pending => false,
            SymbolState.Rejected => false,
            SymbolState.Rolling => false,
            SymbolState.OrderPending => false,
            _ => throw new ArgumentOutOfRangeException(),
        };
    }
}
