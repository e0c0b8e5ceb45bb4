/*
 * A settings promise that first fetches an exchange rate for the symbol's quote asset, then hands
 * it to the base class's BeginLoad, which continues with the dynamic leverage lookup. The
 * exchange-rate provider is created per promise from the injected factory. Cleanup releases it
 * before the base cleanup runs.
 */
using System;
using System.Threading;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Promises;
using Core.Tools.Timers.PowerConsumingTimer;

namespace Mobile.AlgoModel.SymbolsApi.Big
{
public class BigSymbolSettingsDataPromise : BigSymbolSettingsDataPromiseBase
{
    private readonly IExchangeRateProvider _exchangeRateProvider;

    [Obsolete( "Use async await instead" )]
    public BigSymbolSettingsDataPromise( ISymbol symbolModel,
                                         IDynamicLeverageRepository dynamicLeverageRepository,
                                         Func< IExchangeRateProvider > exchangeRateProviderFactory,
                                         IPowerConsumingMainThreadTimerFactory timerFactory,
                                         TimeSpan timeoutInterval,
                                         CancellationToken cancellationToken ) : base( symbolModel, dynamicLeverageRepository, timerFactory, timeoutInterval, cancellationToken )
    {
        _exchangeRateProvider = exchangeRateProviderFactory.Invoke();
        // The request starts inside the constructor, so creating the promise begins the load;
        // there is no separate start call.
        _exchangeRateProvider.GetExchangeRateAsync( symbolModel.QuoteAsset, OnExchangeRatePrepared );
    }

    private void OnExchangeRatePrepared( decimal exchangeRate )
    {
        BeginLoad( exchangeRate );
    }

    protected override void Cleanup()
    {
        _exchangeRateProvider.Dispose();
        base.Cleanup();
    }
}
}
