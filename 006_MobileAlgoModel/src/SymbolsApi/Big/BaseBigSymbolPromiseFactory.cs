/*
 * Builds promises for symbol settings and subscriptions from dependencies injected once at
 * construction. Each public method maps its input to one promise per item and passes the array to
 * MultiPromise.CreateFrom with the same cancellation token. The caller gets back a single combined
 * promise. Settings promises receive the leverage repository, the exchange-rate provider factory,
 * the timer factory and the timeout. Subscription promises receive the subscription factory and
 * the timer factory, but no timeout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Mobile.Domain.Promises;
using Mobile.Domain.Symbols;
using Core.Tools.Timers.PowerConsumingTimer;

namespace Mobile.AlgoModel.SymbolsApi.Big
{
public abstract class BaseBigSymbolPromiseFactory : IBigSymbolPromiseFactory
{
    private readonly IDynamicLeverageRepository _dynamicLeverageRepository;
    /// <summary>
    /// This is a factory rather than one instance, so every settings promise gets its own
    /// exchange-rate provider and disposes it in its own cleanup.
    /// </summary>
    private readonly Func<IExchangeRateProvider> _exchangeRateProviderFactory;
    private readonly Func<string, IBigSymbolSubscription> _subscriptionFactory;
    private readonly TimeSpan _timeoutInterval;
    private readonly IPowerConsumingMainThreadTimerFactory _timerFactory;

    protected BaseBigSymbolPromiseFactory(IDynamicLeverageRepository dynamicLeverageRepository,
                                          Func<IExchangeRateProvider> exchangeRateProviderFactory,
                                          Func<string, IBigSymbolSubscription> subscriptionFactory,
                                          IPowerConsumingMainThreadTimerFactory timerFactory,
                                          TimeSpan timeoutInterval)
    {
        _dynamicLeverageRepository = dynamicLeverageRepository;
        _exchangeRateProviderFactory = exchangeRateProviderFactory;
        _subscriptionFactory = subscriptionFactory;
        _timerFactory = timerFactory;
        _timeoutInterval = timeoutInterval;
    }

    public IPromise<MultiPromiseResult<BigSymbolSettingsDataPromiseResult>> GetSeveralSettings(IReadOnlyCollection< ISymbol > symbolModels,
                                                                                                CancellationToken cancellationToken)
    {
        // ToArray creates every promise right away. A settings promise starts its exchange-rate
        // request in its constructor, so for three symbols three requests are already running when
        // the combined promise is built.
        var promises = symbolModels.Select( model => GetSettings( model, cancellationToken ) ).ToArray();

        var promise = MultiPromise.CreateFrom( promises, cancellationToken );
        return promise;
    }

    public IPromise< MultiPromiseResult< BigSymbolSubscriptionPromiseResult > > GetSeveralSubscriptions( string[] symbolNames, CancellationToken cancellationToken )
    {
        var promise = MultiPromise.CreateFrom( symbolNames
                                                   .Select( symbolName => GetSubscription( symbolName, cancellationToken ) )
                                                   .ToArray(), cancellationToken );
        return promise;
    }

    private IPromise< BigSymbolSettingsDataPromiseResult > GetSettings( ISymbol symbolModel, CancellationToken cancellationToken )
    {
        var promise = new BigSymbolSettingsDataPromise( symbolModel, _dynamicLeverageRepository, _exchangeRateProviderFactory, _timerFactory, _timeoutInterval, cancellationToken );
        return promise;
    }

    private IPromise< BigSymbolSubscriptionPromiseResult > GetSubscription( string symbolName, CancellationToken cancellationToken )
    {
        // The subscription factory is passed on as a delegate and is not invoked here.
        var promise = new BigSymbolSubscriptionPromise( symbolName, _subscriptionFactory, _timerFactory, cancellationToken );
        return promise;
    }
}
}
