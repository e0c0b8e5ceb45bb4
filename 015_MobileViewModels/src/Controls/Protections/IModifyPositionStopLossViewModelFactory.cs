/*
 * Builds the modify-position stop-loss view model from symbol, trade-side, position and stop-loss
 * contexts, in the same order as the LanmeTor factory.
 */
using Mobile.Domain.Context;
using Mobile.Domain.Traders;

namespace Mobile.ViewModels.Controls.Protections
{
    public interface IModifyPositionStopLossViewModelFactory
    {
        IModifyPositionStopLossViewModel Create(ISymbolContext symbolContext,
                                                IContext<TradeSide> tradeSideContext,
                                                IPositionContext positionContext,
                                                IStopLossContext stopLossContext);
    }
}
