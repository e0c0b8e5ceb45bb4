/*
 * Trader-side factory that hands defer-exchanger creation for an asset pair straight to the
 * general IDeferExchangerFactory; it adds no behaviour of its own.
 */
using Core.Container;
using Mobile.Domain.Symbols.Exchangers.Defer;

namespace Mobile.Domain.Symbols.Exchangers
{
    [Export(InstanceKind.PerRequest, typeof(ITraderDeferExchangerFactory))]
    public class TraderDeferExchangerFactory : ITraderDeferExchangerFactory
    {
        private readonly IDeferExchangerFactory _deferExchangerFactory;

        public TraderDeferExchangerFactory(IDeferExchangerFactory deferExchangerFactory)
        {
            _deferExchangerFactory = deferExchangerFactory;
        }

        public IDeferExchanger CreateExchanger(IAsset fromAsset, IAsset toAsset)
        {
            return _deferExchangerFactory.CreateExchanger(fromAsset, toAsset);
        }
    }
}
