using System;
using Mobile.Domain.Context;
using Mobile.Domain.Protection;
using Mobile.Domain.Traders;

namespace Mobile.ViewModels.Chart.Trades.Positions.Protection;

public interface IPositionProtectionIsValidValueSourceFactory
{
    IProtectionIsValidValueSource Create(ISymbolContext symbolContext, IContext<TradeSide> tradeSideContext, IPositionProtection positionProtection, IProtectionPriceValueSource protectionPriceValueSource);
}
