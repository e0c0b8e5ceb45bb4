using System;
using Mobile.Domain.Application.Events;
using Mobile.Domain.Promises;

namespace Mobile.Domain.Symbols.Exchangers.Defer
{
    public class VoidDeferExchanger : IDeferExchanger
    {
        private readonly IPromise<GetRelatedSymbolsPromiseResult> _getRelatedSymbolsPromise;

        public IEvent<IDeferExchangerChangedListener> ChangedEvent { get; } =
            new VoidEvent<IDeferExchangerChangedListener>();

        public VoidDeferExchanger()
        {
            // The same already-completed failed promise is returned by every GetRelatedSymbols
            // call.
            _getRelatedSymbolsPromise =
                Promise.WithResult(new GetRelatedSymbolsPromiseResult(false, Array.Empty<ISymbol>()));
        }

        #region IDeferExchanger Members

        public bool CanExchange => false;

        /// <summary>
        /// Never assigned, so this is always false.
        /// </summary>
        public bool IsFaulted { get; }

        public decimal Exchange(decimal value)
        {
            // Callers must check CanExchange, which is always false here, before calling Exchange.
            throw new InvalidOperationException();
        }

        public IPromise<GetRelatedSymbolsPromiseResult> GetRelatedSymbols()
        {
            return _getRelatedSymbolsPromise;
        }

        public string GetTroubleshootingState()
        {
            return string.Empty;
        }

        public decimal? ExchangeRate => null;

        public void Dispose()
        {
        }

        #endregion
    }
}
