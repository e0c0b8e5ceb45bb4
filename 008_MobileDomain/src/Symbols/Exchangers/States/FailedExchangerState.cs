/*
 * State after an exchanger request fails. IsFaulted is true, so waiting callers complete with
 * null. The only ways out are disconnecting or disposing; other transitions throw.
 */
namespace Mobile.Domain.Symbols.Exchangers.States
{
    public class FailedExchangerState : NotReadyExchangerState
    {
        private readonly IDeferExchangerContext _context;

        public FailedExchangerState(IDeferExchangerContext context)
        {
            _context = context;
        }

        /// <summary>
        /// This is the only NotReady state shown that overrides IsFaulted to true.
        /// </summary>
        public override bool IsFaulted => true;

        public override IDeferExchangerState SetExchanger(IAssetExchanger assetExchanger)
        {
            throw new InvalidStateTransitionException();
        }

        public override IDeferExchangerState Disconnect()
        {
            return _context.CreateDisconnected();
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
