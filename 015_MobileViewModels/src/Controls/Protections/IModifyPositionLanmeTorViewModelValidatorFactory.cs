/*
 * Creates the validator for the modify-position LanmeTor view model. Its arguments come in symbol,
 * position, trade-side order, which differs from the view-model factory.
 */
using Mobile.Domain.Context;
using Mobile.Domain.Traders;

namespace Mobile.ViewModels.Controls.Protections
{
    public interface IModifyPositionLanmeTorViewModelValidatorFactory
    {
        IModifyPositionLanmeTorViewModelValidator Create(ISymbolContext symbolContext, IPositionContext positionContext, IContext<TradeSide> tradeSideContext);
    }
}
