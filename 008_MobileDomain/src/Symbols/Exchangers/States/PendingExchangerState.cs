/*
 * Waiting state before an exchanger is requested. While active, it listens to the async manager's
 * ready event and tells the context when the manager becomes ready. RequestExchanger first checks
 * that both assets are still in the repository, then either stays pending or starts creation and
 * returns a requesting state holding the promise. Leaving by disconnect, disposal or missing
 * assets reports the related-symbols failure to the context first.
 */
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Promises;
using Mobile.Domain.Repositories.Assets;

namespace Mobile.Domain.Symbols.Exchangers.States
{
    public class PendingExchangerState : NotReadyExchangerState, IIsReadyChangedListener
    {
        private readonly IAssetRepository _assetRepository;
        private readonly IDeferExchangerContext _context;
        private readonly IExchangerAsyncManager _exchangerAsyncManager;

        public PendingExchangerState(
            IDeferExchangerContext context,
            IExchangerAsyncManager exchangerAsyncManager,
            IAssetRepository assetRepository)
        {
            _context = context;
            _exchangerAsyncManager = exchangerAsyncManager;
            _assetRepository = assetRepository;
        }

        /// <summary>
        /// The event can fire for changes either way, so the manager's current IsReady is checked
        /// before notifying.
        /// </summary>
        void IIsReadyChangedListener.OnIsReadyChanged(IReadyStatusProvider sender)
        {
            if (_exchangerAsyncManager.IsReady)
            {
                _context.OnExchangerAsyncManagerReady();
            }
        }

        public override void Activate()
        {
            _exchangerAsyncManager.IsReadyChangedEvent.AddListener(this, true);
            base.Activate();
        }

        /// <summary>
        /// Removes the listener added in Activate, so a state that has been replaced no longer
        /// reacts to readiness.
        /// </summary>
        public override void Deactivate()
        {
            _exchangerAsyncManager.IsReadyChangedEvent.RemoveListener(this);
            base.Deactivate();
        }

        public override IDeferExchangerState SetExchanger(IAssetExchanger assetExchanger)
        {
            throw new InvalidStateTransitionException();
        }

        public override IDeferExchangerState Disconnect()
        {
            _context.OnFailedToReceiveRelatedSymbols();
            return _context.CreateDisconnected();
        }

        public override IDeferExchangerState Fail()
        {
            throw new InvalidStateTransitionException();
        }

        /// <summary>
        /// Missing assets are checked first, so the obsolete state wins even when the manager is
        /// ready.
        /// </summary>
        public override IDeferExchangerState RequestExchanger()
        {
            if (!AssetsAreStillInRepository())
            {
                _context.OnFailedToReceiveRelatedSymbols();
                return _context.CreateObsoleteAssetsState();
            }

            // Returning this keeps waiting; the ready listener lets the context try again later.
            if (!_exchangerAsyncManager.IsReady)
            {
                return this;
            }

            var createExchangerPromise =
                _exchangerAsyncManager.CreateExchangerAsync(_context.FromAsset, _context.ToAsset);

            return _context.CreateRequesting(createExchangerPromise);
        }

        public override IDeferExchangerState HandleDispose()
        {
            _context.OnFailedToReceiveRelatedSymbols();
            return _context.CreateDisposed();
        }

        /// <summary>
        /// Both the from and to assets of the context must still be present.
        /// </summary>
        private bool AssetsAreStillInRepository()
        {
            var fromAsset = _context.FromAsset;
            var toAsset = _context.ToAsset;
            return _assetRepository.Contains(fromAsset) && _assetRepository.Contains(toAsset);
        }
    }
}
