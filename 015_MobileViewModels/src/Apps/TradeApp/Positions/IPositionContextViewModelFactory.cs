/*
 * Declares a factory that builds a position context view model for a given position context.
 */
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Instrumentation.Formatting;

namespace Mobile.ViewModels.Apps.TradeApp.Positions;

public interface IPositionContextViewModelFactory
{
    IPositionContextViewModel Create( IPositionContext positionContext);
}
