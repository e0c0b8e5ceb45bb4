/*
 * Gets the rate for one unit of an asset in the deposit asset and reports it through a callback.
 * GetExchangeRateAsync creates a deferred exchanger, listens for its changes and checks it at
 * once, so the callback may run before the call returns. The first time exchanging is possible,
 * the rate is taken, the listener is removed and the exchanger is disposed. The callback is
 * invoked last.
 */
using System;
using Core.Container;
using Mobile.Domain.Exchangers;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Exchangers.Defer;

namespace Mobile.AlgoModel.SymbolsApi.Big
{
    [Export(typeof(IExchangeRateProvider), InstanceKind.PerImport)]
    public class ExchangeRateProvider : IExchangeRateProvider, IDeferExchangerChangedListener
    {
        private readonly IDepositDeferExchangerFactory _depositDeferExchangerFactory;
        private Action<decimal> _callback;
        private IDeferExchanger _deferExchanger;

        public ExchangeRateProvider(IDepositDeferExchangerFactory depositDeferExchangerFactory)
        {
            _depositDeferExchangerFactory = depositDeferExchangerFactory;
        }

        public void OnDeferExchangerChanged(IDeferExchanger deferExchanger)
        {
            if (!_deferExchanger.CanExchange)
                return;

            // Exchanging 1 yields the rate itself: a result of 1.25 means one unit is worth 1.25
            // deposit units.
            var exchangeRate = _deferExchanger.Exchange(1);
            _deferExchanger.ChangedEvent.RemoveListener(this);
            _deferExchanger.Dispose();
            _deferExchanger = null;
            _callback(exchangeRate);
        }

        public void GetExchangeRateAsync(IAsset fromAsset, Action<decimal> callback)
        {
            _callback = callback;
            _deferExchanger = _depositDeferExchangerFactory.CreateExchangerToDepositAssetFrom(fromAsset);
            _deferExchanger.ChangedEvent.AddListener(this, true);
            OnDeferExchangerChanged(_deferExchanger);
        }

        public void Dispose()
        {
            if (_deferExchanger == null)
                return;
            _deferExchanger.ChangedEvent.RemoveListener(this);
            _deferExchanger.Dispose();
        }
    }
}
