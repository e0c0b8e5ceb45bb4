/*
 * Builds a target details view model from a symbol context and a target context typed to a trading
 * central target.
 */
using Mobile.Domain.Context;
using Mobile.Domain.Trading.Signals.Common;
using Mobile.ViewModels.Chart.Targets.Common.Context;

namespace Mobile.ViewModels.Apps.Blotter.Items.Target;

public interface IBlotterTargetDetailsViewModelFactory
{
    IBlotterTargetDetailsViewModel Create(
        ISymbolContext symbolContext,
        ITargetContext<ITradingCentralTarget> targetContext);
}
