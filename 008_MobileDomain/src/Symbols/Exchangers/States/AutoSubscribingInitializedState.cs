/*
 * Ready state of a defer exchanger that wraps a working asset exchanger. Activate subscribes to
 * spot quotes for the exchanger's related symbols and listens for rate changes; Deactivate undoes
 * both. When the rate changes, the cached rate is cleared and the context is told. Disconnect and
 * dispose move to context-created states; the other transitions throw.
 */
using System.Linq;
using Mobile.Domain.Symbols.Quotes;

namespace Mobile.Domain.Symbols.Exchangers.States
{
    public class AutoSubscribingInitializedState : IExchangeRateChangedListener, IDeferExchangerState
    {
        private readonly IAssetExchanger _assetExchanger;
        private readonly IDeferExchangerContext _context;
        private readonly ISpotQuoteSubscriptionManager _spotQuoteSubscriptionManager;
        private decimal? _exchangeRate;
        private bool _exchangeRateCalculated;
        private ISubscription _subscription;

        public AutoSubscribingInitializedState(
            IAssetExchanger assetExchanger,
            IDeferExchangerContext context,
            ISpotQuoteSubscriptionManager spotQuoteSubscriptionManager)
        {
            _assetExchanger = assetExchanger;
            _context = context;
            _spotQuoteSubscriptionManager = spotQuoteSubscriptionManager;
        }

        /// <summary>
        /// Never assigned, so this state never reports a fault.
        /// </summary>
        public bool IsFaulted { get; }

        public bool CanExchange => _assetExchanger.CanExchange;

        /// <summary>
        /// The rate is computed lazily and cached until the next rate-change notification; when the
        /// exchanger cannot exchange, null is cached instead.
        /// </summary>
        public decimal? ExchangeRate
        {
            get
            {
                if (_exchangeRateCalculated)
                {
                    return _exchangeRate;
                }

                _exchangeRate = CanExchange ? _assetExchanger.GetExchangeRate() : (decimal?)null;
                _exchangeRateCalculated = true;
                return _exchangeRate;
            }
        }

        public void Activate()
        {
            _subscription = _spotQuoteSubscriptionManager.SubscribeToSymbols(
                _assetExchanger.RelatedSymbols.Select(s => s.Id).ToArray());
            _assetExchanger.ExchangeRateChangedEvent.AddListener(this, true);
        }

        /// <summary>
        /// Needs a prior Activate: _subscription stays null until Activate has run.
        /// </summary>
        public void Deactivate()
        {
            _subscription.Unsubscribe();
            _assetExchanger.ExchangeRateChangedEvent.RemoveListener(this);
        }

        public decimal Exchange(decimal value)
        {
            return _assetExchanger.Exchange(value);
        }

        public IDeferExchangerState SetExchanger(IAssetExchanger assetExchanger)
        {
            throw new InvalidStateTransitionException();
        }

        public IDeferExchangerState Disconnect()
        {
            return _context.CreateDisconnected();
        }

        public IDeferExchangerState Fail()
        {
            throw new InvalidStateTransitionException();
        }

        public IDeferExchangerState RequestExchanger()
        {
            throw new InvalidStateTransitionException();
        }

        public IDeferExchangerState HandleDispose()
        {
            return _context.CreateDisposed();
        }

        /// <summary>
        /// Clearing the flag makes the next ExchangeRate read recompute the rate before the context
        /// notifies its listeners.
        /// </summary>
        void IExchangeRateChangedListener.OnExchangeRateChanged(IAssetExchanger exchanger)
        {
            _exchangeRateCalculated = false;
            _context.OnChanged();
        }
    }
}
