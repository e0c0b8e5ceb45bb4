/*
 * Stands in for an exchanger between one asset and the deposit asset before the deposit asset is
 * known. It listens for the deposit asset provider to become ready, then builds the real exchanger
 * once and forwards every call to it. Until then CanExchange and IsFaulted are false, ExchangeRate
 * is null, Exchange throws, and GetRelatedSymbols returns a promise the wrapper owns. That promise
 * is completed later from the inner exchanger's own result. Change notifications from the inner
 * exchanger are re-raised with the wrapper as sender, and Dispose cancels the promise's token and
 * detaches from both event sources.
 */
using Core.Container;
using Core.Tools.Cancellation;
using Mobile.Domain.Account;
using Mobile.Domain.Application.Events;
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Assets.DepositAsset;
using Mobile.Domain.Extensions;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Exchangers;
using Mobile.Domain.Symbols.Exchangers.Defer;

namespace Mobile.Domain.Exchangers
{
    public class DepositDeferExchangerWrapper : IDeferExchanger, IDisposable, IDeferExchangerChangedListener, IIsReadyChangedListener
    {
        private readonly Event<IDeferExchangerChangedListener> _changedEvent = new Event<IDeferExchangerChangedListener>();
        
        private readonly IAsset _asset;
        private readonly IDeferExchangerFactory _deferExchangerFactory;
        private readonly IDepositAssetProvider _depositAssetProvider;
        private readonly ExchangeDirection _exchangeDirection;
        /// <summary>
        /// Returned by GetRelatedSymbols while no inner exchanger exists, so early callers still
        /// get the result. It is built with the private token's public side, which Dispose cancels.
        /// </summary>
        private readonly Promise<GetRelatedSymbolsPromiseResult> _getRelatedSymbolPromise;
        private readonly IPrivateCancellationToken _privateCancellationToken;
        /// <summary>
        /// Null until the deposit asset provider is ready. Once set it is never replaced, even if
        /// the provider later stops being ready or the deposit asset changes.
        /// </summary>
        private IDeferExchanger _internalDeferExchanger;

        public DepositDeferExchangerWrapper(ExchangeDirection exchangeDirection, IAsset asset,
            IPrivateCancellationTokenFactory privateCancellationTokenFactory,
            IDeferExchangerFactory deferExchangerFactory,
            IDepositAssetProvider depositAssetProvider)
        {
            _exchangeDirection = exchangeDirection;
            _asset = asset;
            _deferExchangerFactory = deferExchangerFactory;
            _depositAssetProvider = depositAssetProvider;

            _privateCancellationToken = privateCancellationTokenFactory.Create();
            _getRelatedSymbolPromise = new Promise<GetRelatedSymbolsPromiseResult>(_privateCancellationToken.PublicToken);
            // After the promise: with the deposit asset ready, the listener runs at once and
            // completes it.
            _depositAssetProvider.IsReadyChangedEvent.AddListener(this, tryToInvoke: true);

            // If the listener call above already built the inner exchanger, this returns at once
            // because of the non-null check. The exchanger is therefore created at most once.
            TryToCreateDeferExchanger();
        }

        #region IDeferExchanger

        public bool CanExchange => _internalDeferExchanger?.CanExchange ?? false;
        public IEvent<IDeferExchangerChangedListener> ChangedEvent => _changedEvent;
        public bool IsFaulted => _internalDeferExchanger?.IsFaulted ?? false;
        /// <summary>
        /// Forwards to the inner exchanger. Before the deposit asset is ready there is nothing to
        /// forward to, so it throws; callers should check CanExchange first.
        /// </summary>
        public decimal Exchange(decimal value)
        {
            if (_internalDeferExchanger != null)
                return _internalDeferExchanger.Exchange(value);
            
            throw new InvalidOperationException("Could not use exchanger, DepositAsset is null. Use CanExchange property to avoid this error");
        }

        /// <summary>
        /// Callers before creation get the wrapper's promise and callers after it get the inner
        /// exchanger's own promise. Both carry the same result, because TryToCreateDeferExchanger
        /// pipes the one into the other.
        /// </summary>
        public IPromise<GetRelatedSymbolsPromiseResult> GetRelatedSymbols()
        {
            if (_internalDeferExchanger == null)
                return _getRelatedSymbolPromise;

            return _internalDeferExchanger.GetRelatedSymbols();
        }

        public string GetTroubleshootingState()
        {
            // Before creation the inner part interpolates null, so it shows as empty text.
            return $"CanExchange: {CanExchange}, _internalDeferExchanger state: {_internalDeferExchanger?.GetTroubleshootingState()}";
        }
        
        public decimal? ExchangeRate => _internalDeferExchanger?.ExchangeRate;
        
        #endregion

        #region IDeferExchangerChangedListener

        /// <summary>
        /// Re-raised with the wrapper itself as sender, so listeners only ever see the object they
        /// subscribed to.
        /// </summary>
        public void OnDeferExchangerChanged(IDeferExchanger deferExchanger)
        {
            RaiseChanged();
        }

        #endregion

        #region IIsReadyChangedListener

        /// <summary>
        /// Each readiness change retries creation. A change to not-ready is ignored, because
        /// TryToCreateDeferExchanger checks IsNotReady first.
        /// </summary>
        public void OnIsReadyChanged(IReadyStatusProvider sender)
        {
            TryToCreateDeferExchanger();
        }

        #endregion

        private void RaiseChanged()
        {
            _changedEvent.ForEachListener(listener => listener.OnDeferExchangerChanged(this));
        }

        private void TryToCreateDeferExchanger()
        {
            // Returns if the provider is not ready or the exchanger already exists; both
            // conditions are needed to keep creation to a single run.
            if(_depositAssetProvider.IsNotReady() || _internalDeferExchanger != null)
                return;
            
            _internalDeferExchanger = CreateInternalDeferExchanger(_depositAssetProvider.DepositAsset);
            // With tryToInvoke set, the wrapper may be notified right away and raise its own
            // change before the explicit raise below.
            _internalDeferExchanger.ChangedEvent.AddListener(this, tryToInvoke: true);
            // Completes the wrapper's promise for anyone who called GetRelatedSymbols before
            // creation.
            _internalDeferExchanger.GetRelatedSymbols()
                .OnCompleted(result => _getRelatedSymbolPromise.RaiseCompleted(result));
            
            // Tells listeners that CanExchange, ExchangeRate and the other forwarded values may
            // now differ from their defaults.
            RaiseChanged();
        }

        private IDeferExchanger CreateInternalDeferExchanger(IAsset depositAsset)
        {
            // Example: with direction ToDepositAssetFrom and asset EUR, the exchanger converts
            // from EUR to the deposit asset. With FromDepositAssetTo it converts from the deposit
            // asset to EUR.
            switch (_exchangeDirection)
            {
                case ExchangeDirection.ToDepositAssetFrom: return _deferExchangerFactory.CreateExchanger(_asset, depositAsset);
                case ExchangeDirection.FromDepositAssetTo: return _deferExchangerFactory.CreateExchanger(depositAsset, _asset);
                default: throw new ArgumentOutOfRangeException();
            }
        }

        public void Dispose()
        {
            // Cancelling first ends the token tied to the waiting promise. The inner exchanger is
            // unsubscribed and disposed only if it was ever created.
            _privateCancellationToken.Cancel();
            _depositAssetProvider.IsReadyChangedEvent.RemoveListener(this);
            if(_internalDeferExchanger != null)
            {
                _internalDeferExchanger.ChangedEvent.RemoveListener(this);
                _internalDeferExchanger.Dispose();
            }
        }
    }
}
