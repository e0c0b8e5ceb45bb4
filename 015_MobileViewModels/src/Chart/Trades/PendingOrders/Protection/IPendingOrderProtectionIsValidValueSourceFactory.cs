/*
 * Creates the validity source for a pending order's protection line. It takes the symbol context,
 * the trade side context, a disposable entry price context, the protection itself and the source
 * of the protection price.
 */
using Mobile.Domain.Protection.LanmeTor;
using Mobile.ViewModels.Controls.Protections;
using Mobile.ViewModels.Controls.Protections.Validation.Price;
using Core.Container;
using System;
using Mobile.Domain.Context;
using Mobile.Domain.Protection;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Chart.Trades.Positions.Protection;

namespace Mobile.ViewModels.Chart.Trades.PendingOrders.Protection
{
    public interface IPendingOrderProtectionIsValidValueSourceFactory
    {
        IProtectionIsValidValueSource Create(ISymbolContext symbolContext, IContext<TradeSide> tradeSideContext, IEntryPriceContextDisposable entryPriceContextDisposable, IPendingOrderProtection pendingOrderProtection, IProtectionPriceValueSource protectionPriceValueSource);
    }
}
