/*
 * State entered when an asset pair is no longer in the repository. It cannot exchange. Disconnect
 * and dispose create the matching states, while other transitions throw.
 */
namespace Mobile.Domain.Symbols.Exchangers.States
{
    public class ObsoleteAssetsExchangerState : NotReadyExchangerState
    {
        private readonly IDeferExchangerContext _context;

        public ObsoleteAssetsExchangerState(IDeferExchangerContext context)
        {
            _context = context;
        }

        public override IDeferExchangerState SetExchanger(IAssetExchanger assetExchanger)
        {
            throw new InvalidStateTransitionException();
        }

        public override IDeferExchangerState HandleDispose()
        {
            return _context.CreateDisposed();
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
    }
}
