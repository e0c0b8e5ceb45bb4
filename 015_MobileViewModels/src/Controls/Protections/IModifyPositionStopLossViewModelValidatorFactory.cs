/*
 * Creates the stop-loss validator for a modified position. Its arguments come in symbol, position,
 * trade-side order, unlike the view-model factory.
 */
using Mobile.Domain.Context;
using Mobile.Domain.Traders;

namespace Mobile.ViewModels.Controls.Protections
{
    public interface IModifyPositionStopLossViewModelValidatorFactory
    {
        IModifyPositionStopLossViewModelValidator Create(ISymbolContext symbolContext, IPositionContext positionContext, IContext<TradeSide> tradeSideContext);
    }
}
