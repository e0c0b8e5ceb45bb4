/*
 * Holds positions added and removed in batches, returns calculated spot values per position, and
 * signals when a position needs recalculation.
 */
using Mobile.Domain.Trading.Positions;

namespace Mobile.Infrastructure.Server.Repositories.Positions.Calculations;

public interface IRecalculatedPositionsStorage
{
	void Add(IEnumerable<IPosition> positions);
	void Remove(IEnumerable<IPosition> positions);

	IPositionCalculatedValues GetSpotValuesForPosition(IPosition position);

	event Action<IPosition>? RecalculationNeeded;
}
