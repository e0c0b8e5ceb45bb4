/*
 * Creates predefined size sources for a symbol context, with one method each for stakes, lots and
 * units.
 */
using Mobile.Domain.Context;

namespace Mobile.ViewModels.Controls.SizeControl.PredefinedSizes
{
    public interface IPredefinedSizesSourceFactory
    {
        IPredefinedSizesSource CreatePredefinedStakesSource(ISymbolContext symbolContext);
        IPredefinedSizesSource CreatePredefinedLotsSource(ISymbolContext symbolContext);
        IPredefinedSizesSource CreatePredefinedUnitsSource(ISymbolContext symbolContext);
    }
}
