/*
 * Disposable observable holder of a position, with separate events for updates and for
 * recalculations.
 */
using System;
using Mobile.Domain.Trading.Positions;

namespace Mobile.Domain.Context
{
    public interface IPositionContext : IContext<IPosition>, IDisposable
    {
        event Action PositionUpdated;
        event Action PositionRecalculated;
    }
}
