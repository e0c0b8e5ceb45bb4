/*
 * A per-dependency value source of calculated position values that also exposes the position it
 * computes them for.
 */
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.ValueSources;

namespace Mobile.Infrastructure.Server.Repositories.Positions.Calculations.ValueSources;

public interface IPositionCalculatedValuesValueSource : IValueSourcePerDependency<IPositionCalculatedValues>
{
	IPosition Position { get; }
}
