/*
 * State while an exchanger creation promise is outstanding. Activate subscribes to the promise's
 * Completed event and Deactivate unsubscribes, so only the active state forwards the result to the
 * context as success or failure. SetExchanger publishes the exchanger's related symbols and moves
 * to the initialized state. Disconnect, Fail and dispose first report that no related symbols will
 * arrive.
 */
using JetBrains.Annotations;
using Mobile.Domain.Promises;

namespace Mobile.Domain.Symbols.Exchangers.States
{
    public class RequestingExchangerState : NotReadyExchangerState
    {
        private readonly IDeferExchangerContext _context;
        private readonly IPromise<CreateExchangerResult> _createExchangerPromise;

        public RequestingExchangerState(
            [NotNull] IPromise<CreateExchangerResult> createExchangerPromise,
            [NotNull] IDeferExchangerContext context)
        {
            _context = context;
            _createExchangerPromise = createExchangerPromise;
        }

        public override void Activate()
        {
            _createExchangerPromise.Completed += OnExchangerReceived;
            base.Activate();
        }

        public override void Deactivate()
        {
            _createExchangerPromise.Completed -= OnExchangerReceived;
            base.Deactivate();
        }

        /// <summary>
        /// On success the created asset exchanger goes to the context; otherwise the context is
        /// told the request failed.
        /// </summary>
        private void OnExchangerReceived(CreateExchangerResult createExchangerResult)
        {
            if (createExchangerResult.Succeed)
            {
                _context.OnExchangerReceived(createExchangerResult.AssetExchanger);
            }
            else
            {
                _context.OnFailedToReceiveExchanger();
            }
        }

        /// <summary>
        /// Related symbols are reported before the initialized state is created from the same
        /// exchanger.
        /// </summary>
        public override IDeferExchangerState SetExchanger(IAssetExchanger assetExchanger)
        {
            _context.OnRelatedSymbolsReceived(assetExchanger.RelatedSymbols);
            return _context.CreateInitialized(assetExchanger);
        }

        /// <summary>
        /// A request is already in flight, so a second one is rejected.
        /// </summary>
        public override IDeferExchangerState RequestExchanger()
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
            _context.OnFailedToReceiveRelatedSymbols();
            return _context.CreateFailed();
        }

        public override IDeferExchangerState HandleDispose()
        {
            _context.OnFailedToReceiveRelatedSymbols();
            return _context.CreateDisposed();
        }
    }
}
