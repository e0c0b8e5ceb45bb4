/*
 * Creates per-dependency nullable decimal value sources for a position's stop-loss distance and
 * its LanmeTor distance.
 */
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Positions;

public interface IPositionValuesFactory
{
    IValueSourcePerDependency<decimal?> CreateStopLossDistanceValue(IPosition position);

    IValueSourcePerDependency<decimal?> CreateLanmeTorDistanceValue(IPosition position);
}
