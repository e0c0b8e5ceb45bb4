/*
 * Builds the modify-position LanmeTor view model from the symbol, trade-side, position and
 * LanmeTor contexts. The trade side is passed as a context, not as a plain value.
 */
using Mobile.Domain.Context;
using Mobile.Domain.Traders;

namespace Mobile.ViewModels.Controls.Protections
{
    public interface IModifyPositionLanmeTorViewModelFactory
    {
        IModifyPositionLanmeTorViewModel Create(ISymbolContext symbolContext,
                                                  IContext<TradeSide> tradeSideContext,
                                                  IPositionContext positionContext,
                                                  ILanmeTorContext lanmeTorContext);
    }
}
