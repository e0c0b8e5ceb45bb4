/*
 * Collects positions that need recalculation and hands them out in batches through the Recalculate
 * event. A deferred event, built from the aggregation time provider's settings, decides when each
 * batch is released. Schedule adds a position to a set and asks the deferred event to fire; when
 * it fires, the whole set is copied, cleared and raised at once. Nothing is raised while the
 * position repository is not ready, so positions wait in the set until then. The repository's
 * ready-changed listener triggers the deferred event again so they are flushed once it is ready.
 * Closed or removed positions are dropped from the set before they can be raised.
 */
using Core.Container;
using Core.Tools.Extensions;
using Core.Tools.Timers.DeferredEvent;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Trading.Positions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mobile.Infrastructure.Server.Repositories.Positions.Calculations
{
    [Export(typeof(IPositionRecalculationScheduler), InstanceKind.PerDependency)]
    public class PositionRecalculationScheduler : IPositionRecalculationScheduler, IDisposable
    {
        public event Action<IEnumerable<IPosition>> Recalculate;

        #region fields

        readonly IDeferredEvent _deferredEvent;
        /// <summary>
        /// Kept in a field so Dispose can remove the same listener instance that the constructor
        /// added.
        /// </summary>
        readonly IsReadyChangedEventListener _isReadyChangedEventListener;
        readonly IPositionRepository _positionRepository;
        /// <summary>
        /// A set, so a position scheduled several times before the timer fires appears only once in
        /// that batch.
        /// </summary>
        readonly HashSet<IPosition> _scheduledPositions = new HashSet<IPosition>();

        #endregion

        #region constructors

        public PositionRecalculationScheduler(IDeferredEventsFactory deferredEventsFactory,
            IPositionRecalculationAggregationTimeProvider positionRecalculationAggregationTimeProvider,
            IPositionRepository positionRepository)
        {
            _positionRepository = positionRepository;
            _isReadyChangedEventListener = new IsReadyChangedEventListener(OnPositionRepositoryIsReadyChanged);
            _positionRepository.IsReadyChangedEvent.AddListener(_isReadyChangedEventListener, true);

            _deferredEvent = deferredEventsFactory.Create(
                positionRecalculationAggregationTimeProvider.MinDelay,
                positionRecalculationAggregationTimeProvider.MaxScheduledTickCount);

            _positionRepository.PositionClosed += OnPositionClosed;
            _deferredEvent.Raised += OnDeferredEventRaised;
        }

        #endregion

        #region interface IPositionRecalculationScheduler

        public void Schedule(IPosition position)
        {
            _scheduledPositions.Add(position);
            _deferredEvent.RaiseIfNeeded();
        }

        public void Remove(IPosition position)
        {
            _scheduledPositions.Remove(position);
        }

        #endregion

        #region private

        void OnPositionRepositoryIsReadyChanged(IReadyStatusProvider readyStatusProvider)
        {
            _deferredEvent.RaiseIfNeeded();
        }

        void OnPositionClosed(PositionClosedArgs args)
        {
            _scheduledPositions.Remove(args.Position);
        }

        void OnDeferredEventRaised()
        {
            // Returning without clearing keeps pending positions for a later firing; an empty set
            // raises nothing.
            if (_scheduledPositions.Count == 0 || !_positionRepository.IsReady)
            {
                return;
            }

            // Copied and cleared before raising, so positions scheduled by handlers during the
            // raise go into the next batch.
            var positionsArray = _scheduledPositions.ToArray();
            _scheduledPositions.Clear();

            Recalculate.Raise(positionsArray);
        }

        #endregion
        
        #region IDisposable members

        public void Dispose()
        {
            _positionRepository.IsReadyChangedEvent.RemoveListener(_isReadyChangedEventListener);
            _positionRepository.PositionClosed -= OnPositionClosed;
            _deferredEvent.Raised -= OnDeferredEventRaised;
            _deferredEvent.Dispose();
        }

        #endregion
    }
}
