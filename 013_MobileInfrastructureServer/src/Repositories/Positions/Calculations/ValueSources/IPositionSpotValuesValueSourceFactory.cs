/*
 * Creates a calculated-values value source for a given position.
 */
using Mobile.Domain.Trading.Positions;

namespace Mobile.Infrastructure.Server.Repositories.Positions.Calculations.ValueSources
{
	public interface IPositionSpotValuesValueSourceFactory
	{
		IPositionCalculatedValuesValueSource Create(IPosition position);
	}
}
