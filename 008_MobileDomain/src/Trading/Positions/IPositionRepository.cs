/*
 * Declares the disposable position store used by the context watcher. It raises events when the
 * list arrives, when a position opens, and when one closes, either generally or by stop loss or
 * LanmeTor. The two specific close events also pass a Quote, and preview positions arrive as a
 * read-only batch. Updates go through an ISimpleEvent property.
 */
using System;
using System.Collections.Generic;
using Mobile.Domain.Application.Events.Simple;
using Mobile.Domain.Repositories;
using Mobile.Domain.Repositories.Collections;
using Mobile.Domain.Symbols.Quotes;

namespace Mobile.Domain.Trading.Positions
{
    public interface IPositionRepository : IRepositoryForContextWatcher<IPosition>, IDisposable
    {
        IRepositoryItems<IPosition> Positions { get; }
        ISimpleEvent<PositionUpdatedArgs> PositionUpdatedEvent { get; }
        event Action PositionsListReceived;
        event Action<IPosition> PositionOpened;
        event Action<IPosition, Quote> PositionClosedByStopLoss;
        event Action<IPosition, Quote> PositionClosedByLanmeTor;
        event Action<PositionClosedArgs> PositionClosed;
        event Action<IReadOnlyCollection<IPosition>> PreviewPositionsAdded;
        /// <summary>
        /// GetOpenOrderId returns a nullable id, so callers must handle null; GetPositionById looks
        /// up a position by its numeric id.
        /// </summary>
        long? GetOpenOrderId(IPosition position);
        IPosition GetPositionById(long id);
    }
}
