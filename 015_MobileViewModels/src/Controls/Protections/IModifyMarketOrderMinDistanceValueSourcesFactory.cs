/*
 * Creates nullable minimum-distance value sources for modifying a market order, each built from a
 * symbol context and a position context: one for stop loss, one for guaranteed stop loss and one
 * for LanmeTor.
 */
using Mobile.Domain.Context;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Controls.Protections;

public interface IModifyMarketOrderMinDistanceValueSourcesFactory
{
    IValueSourcePerDependency<decimal?> CreateMinStopLossDistanceValueSource(
        ISymbolContext symbolContext,
        IPositionContext positionContext);

    IValueSourcePerDependency<decimal?> CreateMinGuaranteedStopLossDistanceValueSource(
        ISymbolContext symbolContext,
        IPositionContext positionContext);

    IValueSourcePerDependency<decimal?> CreateMinLanmeTorDistanceValueSource(
        ISymbolContext symbolContext,
        IPositionContext positionContext);
}
