/*
 * Terminal-ish state after a disconnect: it cannot exchange. Only disposal leads to a new state;
 * setting an exchanger, failing or requesting throw.
 */
namespace Mobile.Domain.Symbols.Exchangers.States
{
    public class DisconnectedExchangerState : NotReadyExchangerState
    {
        private readonly IDeferExchangerContext _context;

        public DisconnectedExchangerState(IDeferExchangerContext context)
        {
            _context = context;
        }

        public override IDeferExchangerState SetExchanger(IAssetExchanger assetExchanger)
        {
            throw new InvalidStateTransitionException();
        }

        /// <summary>
        /// Repeated disconnects are idempotent and keep the same instance.
        /// </summary>
        public override IDeferExchangerState Disconnect()
        {
            return this;
        }

        public override IDeferExchangerState Fail()
        {
            throw new InvalidStateTransitionException();
        }

        public override IDeferExchangerState RequestExchanger()
        {
            throw new InvalidStateTransitionException();
        }

        public override IDeferExchangerState HandleDispose()
        {
            return _context.CreateDisposed();
        }
    }
}
