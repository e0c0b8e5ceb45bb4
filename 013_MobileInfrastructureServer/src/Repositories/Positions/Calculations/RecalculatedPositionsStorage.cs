/*
 * Tracks, for each registered position, a spot calculated-values source, the position's defer
 * exchanger and a spot quote subscription for its symbol. Any change in these becomes a
 * RecalculationNeeded event for that position. Three triggers raise it: the position's Updated
 * event, invalidation of its value source, and a change notification from its defer exchanger. The
 * exchanger is mapped back to its position through an exchanger-keyed dictionary. Add sets up all
 * three triggers plus the subscription, Remove unsubscribes, detaches them and disposes the value
 * source, and GetSpotValuesForPosition serves the current calculated values to the recalculation
 * code.
 */
using Core.Container;
using Mobile.Domain.Symbols.Exchangers.Defer;
using Mobile.Domain.Symbols.Quotes;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.ValueSources;
using Mobile.Infrastructure.Server.Repositories.Positions.Calculations.ValueSources;
using System;
using System.Collections.Generic;

namespace Mobile.Infrastructure.Server.Repositories.Positions.Calculations
{
    [Export(typeof(IRecalculatedPositionsStorage), InstanceKind.PerDependency)]
    public class RecalculatedPositionsStorage : IRecalculatedPositionsStorage, IDeferExchangerChangedListener
    {
        public event Action<IPosition> RecalculationNeeded;

        #region fields

        readonly Lazy<IPositionSpotValuesValueSourceFactory> _positionSpotValuesValueSourceFactoryLazy;
        readonly Lazy<ISpotQuoteSubscriptionManager> _spotQuoteSubscriptionManager;
        /// <summary>
        /// Each exchanger maps to exactly one position; Dictionary.Add throws if another position
        /// brings an exchanger that is already present.
        /// </summary>
        readonly Dictionary<IDeferExchanger, IPosition> _positionsByExchangersDictionary = new Dictionary<IDeferExchanger, IPosition>();
        readonly Dictionary<IPosition, ValueSourceWithInstance<IPositionCalculatedValues>> _spotValuesValueSourcesDictionary = new Dictionary<IPosition, ValueSourceWithInstance<IPositionCalculatedValues>>();
        readonly Dictionary<IPosition, ISubscription> _subscriptionsDictionary = new Dictionary<IPosition, ISubscription>();

        #endregion

        #region constructor

        public RecalculatedPositionsStorage(
            Lazy<IPositionSpotValuesValueSourceFactory> positionSpotValuesValueSourceFactoryLazy,
            Lazy<ISpotQuoteSubscriptionManager> spotQuoteSubscriptionManager)
        {
            _positionSpotValuesValueSourceFactoryLazy = positionSpotValuesValueSourceFactoryLazy;
            _spotQuoteSubscriptionManager = spotQuoteSubscriptionManager;
        }

        #endregion

        #region interface IDeferExchangerChangedListener

        public void OnDeferExchangerChanged(IDeferExchanger deferExchanger)
        {
            // The indexer throws KeyNotFoundException for an exchanger that was never added or has
            // already been removed.
            RaiseRecalculationNeeded(_positionsByExchangersDictionary[deferExchanger]);
        }

        #endregion

        #region interface IRecalculatedPositionsStorage

        public void Add(IEnumerable<IPosition> positions)
        {
            foreach (var position in positions)
            {
                // The factory's source is wrapped so that its invalidation arrives with the source
                // instance, from which the position is read back.
                var spotValuesValueSource = new ValueSourceWithInstance<IPositionCalculatedValues>(_positionSpotValuesValueSourceFactoryLazy.Value.Create(position));
                var deferExchanger = position.DeferExchanger;

                position.Updated += OnPositionUpdated;
                spotValuesValueSource.InvalidatedWithInstance += OnSpotValuesValueSourceInvalidated;
                deferExchanger.ChangedEvent.AddListener(this, true);

                // Adding the same position twice throws ArgumentException here.
                _spotValuesValueSourcesDictionary.Add(position, spotValuesValueSource);
                _positionsByExchangersDictionary.Add(deferExchanger, position);

                // One subscription per position, covering only that position's symbol id; it is
                // stored so Remove can unsubscribe it.
                var subscription = _spotQuoteSubscriptionManager.Value.SubscribeToSymbols(new long[] {position.Symbol.Id});
                _subscriptionsDictionary.Add(position, subscription);
            }
        }

        public void Remove(IEnumerable<IPosition> positions)
        {
            OnPositionsRemoved(positions);
        }

        public IPositionCalculatedValues GetSpotValuesForPosition(IPosition position)
        {
            if (!(_spotValuesValueSourcesDictionary.TryGetValue(position, out var positionSpotValuesValueSource)))
            {
                // Symbol?.Name keeps the message from failing when the position has no symbol.
                throw new KeyNotFoundException($"Unable to find the position #{position.Id} ({position.Symbol?.Name}) in {GetType().Name}.{nameof(_spotValuesValueSourcesDictionary)}");
            }

            return positionSpotValuesValueSource.Value;
        }

        #endregion

        #region private

        void OnSpotValuesValueSourceInvalidated(IValueSource<IPositionCalculatedValues> valueSource)
        {
            // Relies on the wrapper passing the factory-created source, which must implement
            // IPositionCalculatedValuesValueSource or the cast throws.
            RaiseRecalculationNeeded(((IPositionCalculatedValuesValueSource) valueSource).Position);
        }

        void OnPositionUpdated(IPosition position)
        {
            RaiseRecalculationNeeded(position);
        }

        void OnPositionsRemoved(IEnumerable<IPosition> positions)
        {
            foreach (var position in positions)
            {
                // A position that was not added before makes this indexer throw
                // KeyNotFoundException.
                var positionSpotValuesValueSource = _spotValuesValueSourcesDictionary[position];
                var deferExchanger = position.DeferExchanger;

                _subscriptionsDictionary[position].Unsubscribe();
                position.Updated -= OnPositionUpdated;
                positionSpotValuesValueSource.InvalidatedWithInstance -= OnSpotValuesValueSourceInvalidated;
                deferExchanger.ChangedEvent.RemoveListener(this);

                // Disposing the wrapper also detaches its own handler and disposes the
                // factory-created source.
                positionSpotValuesValueSource.Dispose();
                _spotValuesValueSourcesDictionary.Remove(position);
                _positionsByExchangersDictionary.Remove(deferExchanger);
                _subscriptionsDictionary.Remove(position);
            }
        }

        void RaiseRecalculationNeeded(IPosition position)
        {
            RecalculationNeeded?.Invoke(position);
        }

        #endregion
    }
}
