/*
 * Holds aggregated positions as repository items, finds the aggregate for a source position, gets
 * or creates one for a trade side and symbol from any number of positions, and can clear
 * everything; disposable.
 */
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.Trading.Positions.Aggregation;

namespace Mobile.Infrastructure.Server.Repositories
{
	public interface IAggregatedPositionsStorage : IDisposable
	{
		IRepositoryItems<IAggregatedPosition> AggregatedPositions { get; }

		IAggregatedPosition GetAggregatedPositionBySourcePosition(IPosition position);
		IAggregatedPosition GetOrCreateAggregatedPosition(Domain.Traders.TradeSide tradeSide, Domain.Symbols.ISymbol symbolModel, params IPosition[] positions);

		void Clear();
	}
}
