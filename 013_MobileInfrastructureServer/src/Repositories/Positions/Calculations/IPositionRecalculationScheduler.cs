/*
 * Collects positions scheduled for recalculation, lets them be removed again, and raises an event
 * with a batch of positions to recalculate.
 */
using System;
using System.Collections.Generic;
using Mobile.Domain.Trading.Positions;

namespace Mobile.Infrastructure.Server.Repositories.Positions.Calculations;

public interface IPositionRecalculationScheduler : IDisposable
{
    void Schedule(IPosition position);
    void Remove(IPosition position);
    event Action<IEnumerable<IPosition>>? Recalculate;
}
