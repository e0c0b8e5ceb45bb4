/*
 * Declares the disposable, readiness-aware store of aggregated positions. ItemsAdded and
 * ItemsRemoved carry no arguments, so subscribers have to re-read Positions to see what changed.
 */
using System;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Repositories.Collections;

namespace Mobile.Domain.Trading.Positions.Aggregation
{
    public interface IAggregatedPositionRepository : IReadyStatusProvider, IDisposable
    {
        IRepositoryItems<IAggregatedPosition> Positions { get; }
        event Action ItemsAdded;
        event Action ItemsRemoved;
    }
}
