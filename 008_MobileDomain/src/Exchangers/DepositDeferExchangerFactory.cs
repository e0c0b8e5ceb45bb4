/*
 * Builds deferred exchangers between a given asset and the account's deposit asset. Each method
 * passes the asset on to the wrapper factory and only picks which of its two creators to call. The
 * two named methods and the direction-based switch reach the same two creators, so a caller can
 * choose whichever form fits.
 */
using Core.Container;
using Mobile.Domain.Account;
using Mobile.Domain.Assets.DepositAsset;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Exchangers;
using Mobile.Domain.Symbols.Exchangers.Defer;

namespace Mobile.Domain.Exchangers
{
    [Export(typeof(IDepositDeferExchangerFactory))]
    public class DepositDeferExchangerFactory : IDepositDeferExchangerFactory
    {
        private readonly IDepositDeferExchangerWrapperFactory _deferExchangerWrapperFactory;

        public DepositDeferExchangerFactory(IDepositDeferExchangerWrapperFactory deferExchangerWrapperFactory)
        {
            _deferExchangerWrapperFactory = deferExchangerWrapperFactory;
        }

        public IDeferExchanger CreateExchangerToDepositAssetFrom(IAsset fromAsset)
        {
            return _deferExchangerWrapperFactory.CreateExchangerForFromAsset(fromAsset);
        }

        public IDeferExchanger CreateExchangerFromDepositAssetTo(IAsset toAsset)
        {
            return _deferExchangerWrapperFactory.CreateExchangerForToAsset(toAsset);
        }

        public IDeferExchanger CreateExchanger(IAsset asset, ExchangeDirection exchangeDirection)
        {
            // Example: ToDepositAssetFrom with asset A gives the same exchanger as
            // CreateExchangerToDepositAssetFrom(A). Any direction value other than the two handled
            // ones throws an ArgumentException with no message.
            switch (exchangeDirection)
            {
                case ExchangeDirection.ToDepositAssetFrom: 
                    return _deferExchangerWrapperFactory.CreateExchangerForFromAsset(asset);
                case ExchangeDirection.FromDepositAssetTo: 
                    return _deferExchangerWrapperFactory.CreateExchangerForToAsset(asset);
                default: 
                    throw new ArgumentException();
            }
        }
    }
}
