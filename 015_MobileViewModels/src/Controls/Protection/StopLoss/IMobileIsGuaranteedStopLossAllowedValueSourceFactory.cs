/*
 * Creates the source that tells whether guaranteed stop loss is allowed for a symbol context.
 */
using Mobile.Domain.Context;

namespace Mobile.ViewModels.Controls.Protection.StopLoss;

public interface IMobileIsGuaranteedStopLossAllowedValueSourceFactory
{
    IIsGuaranteedStopLossAllowedValueSource Create(ISymbolContext symbolContext);
}
