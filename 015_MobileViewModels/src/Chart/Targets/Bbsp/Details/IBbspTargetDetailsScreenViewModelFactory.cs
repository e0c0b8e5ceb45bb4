using Mobile.Domain.Context;
using Mobile.Domain.Trading.Signals.Bbsp;
using Mobile.ViewModels.Base;
using Mobile.ViewModels.Chart.Targets.Common.Context;

namespace Mobile.ViewModels.Chart.Targets.Bbsp.Details;

/// <summary>
/// Creates the details screen of a BBSP signal, pushed from the signal's sheet header. The
/// screen follows the given contexts, so it shows later changes of the symbol and the signal.
/// </summary>
public interface IBbspTargetDetailsScreenViewModelFactory
{
    INavigatableViewModel CreateLongShort(ISymbolContext symbolContext, ITargetContext<IBbspTarget> targetContext);

    INavigatableViewModel CreateNeutral(ISymbolContext symbolContext, ITargetContext<IBbspTarget> targetContext);
}
