/*
 * Final state: every transition returns this same instance, so calls after disposal are no-ops
 * instead of errors.
 */
namespace Mobile.Domain.Symbols.Exchangers.States
{
    public class DisposedExchangerState : NotReadyExchangerState
    {
        public override IDeferExchangerState SetExchanger(IAssetExchanger assetExchanger)
        {
            return this;
        }

        public override IDeferExchangerState RequestExchanger()
        {
            return this;
        }

        public override IDeferExchangerState HandleDispose()
        {
            return this;
        }

        public override IDeferExchangerState Disconnect()
        {
            return this;
        }

        public override IDeferExchangerState Fail()
        {
            return this;
        }
    }
}
