using Core.Container;
using Core.Tools.Cancellation;
using Mobile.Domain.Assets.DepositAsset;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Exchangers;
using Mobile.Domain.Symbols.Exchangers.Defer;

namespace Mobile.Domain.Exchangers
{
    /// <summary>
    /// Creates the exchangers between an asset and the deposit asset. Each one is a
    /// <see cref="DepositDeferExchangerWrapper"/> that waits for the deposit asset to be known
    /// before it builds the inner exchanger; its owner disposes it.
    /// </summary>
    [Export(InstanceKind.Singleton, typeof(IDepositDeferExchangerWrapperFactory))]
    public class DepositDeferExchangerWrapperFactory : IDepositDeferExchangerWrapperFactory
    {
        private readonly IPrivateCancellationTokenFactory _privateCancellationTokenFactory;
        private readonly IDeferExchangerFactory _deferExchangerFactory;
        private readonly IDepositAssetProvider _depositAssetProvider;

        public DepositDeferExchangerWrapperFactory(IPrivateCancellationTokenFactory privateCancellationTokenFactory,
            IDeferExchangerFactory deferExchangerFactory, IDepositAssetProvider depositAssetProvider)
        {
            _privateCancellationTokenFactory = privateCancellationTokenFactory;
            _deferExchangerFactory = deferExchangerFactory;
            _depositAssetProvider = depositAssetProvider;
        }

        public IDeferExchanger CreateExchangerForFromAsset(IAsset fromAsset)
        {
            return Create(ExchangeDirection.ToDepositAssetFrom, fromAsset);
        }

        public IDeferExchanger CreateExchangerForToAsset(IAsset toAsset)
        {
            return Create(ExchangeDirection.FromDepositAssetTo, toAsset);
        }

        private IDeferExchanger Create(ExchangeDirection exchangeDirection, IAsset asset)
        {
            return new DepositDeferExchangerWrapper(exchangeDirection, asset, _privateCancellationTokenFactory, _deferExchangerFactory, _depositAssetProvider);
        }
    }
}
