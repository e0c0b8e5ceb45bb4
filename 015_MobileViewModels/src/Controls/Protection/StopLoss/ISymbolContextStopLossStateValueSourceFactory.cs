/*
 * Creates a stop loss state value source for one symbol context.
 */
using Mobile.Domain.Context;

namespace Mobile.ViewModels.Controls.Protection.StopLoss;

public interface ISymbolContextStopLossStateValueSourceFactory
{
    public ISymbolContextStopLossStateValueSource Create(ISymbolContext symbolContext);
}
