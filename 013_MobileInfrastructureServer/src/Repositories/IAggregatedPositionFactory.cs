/*
 * Combines an array of positions for one symbol and trade side into a single aggregated position.
 */
using Mobile.Domain.Symbols;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.Traders;
using Mobile.Domain.Trading.Positions.Aggregation;

namespace Mobile.Infrastructure.Server.Repositories;

public interface IAggregatedPositionFactory
{
    IAggregatedPosition Create( ISymbol symbolModel, TradeSide tradeSide, IPosition[] positions );
}
