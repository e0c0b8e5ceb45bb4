/*
 * Declares the factory that makes the validity value source for one position protection. It is
 * built from the symbol context, the trade side context and the same protection price source the
 * rest of the protection code reads.
 */
using Core.Container;
using Mobile.Domain.Protection.StopLoss;
using Mobile.Domain.Protection.LanmeTor;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Market;
using Mobile.ViewModels.Controls.Protections;
using Mobile.ViewModels.Controls.Protections.Validation.Price;
using System;
using Mobile.Domain.Context;
using Mobile.Domain.Protection;
using Mobile.Domain.Traders;

namespace Mobile.ViewModels.Chart.Trades.Positions.Protection;

public interface IPositionProtectionIsValidValueSourceFactory
{
    IProtectionIsValidValueSource Create(ISymbolContext symbolContext, IContext<TradeSide> tradeSideContext, IPositionProtection positionProtection, IProtectionPriceValueSource protectionPriceValueSource);
}
