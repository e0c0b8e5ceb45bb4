/*
 * Registers the big-symbol promise factory. It passes the injected leverage repository,
 * exchange-rate provider factory, subscription factory and timer factory straight to the base
 * class, together with a fixed ten-minute span, and adds no behaviour of its own.
 */
using System;
using Core.Container;
using Core.Tools.Timers.PowerConsumingTimer;
using Mobile.Domain.Symbols;

namespace Mobile.AlgoModel.SymbolsApi.Big
{
    /// <summary>
    ///     Создает обещания для получения большого символа
    /// </summary>
    [Export(typeof(IBigSymbolPromiseFactory), InstanceKind.Default)]
    public sealed class MobileBigSymbolPromiseFactory : BaseBigSymbolPromiseFactory
    {
        public MobileBigSymbolPromiseFactory(IDynamicLeverageRepository dynamicLeverageRepository, Func<IExchangeRateProvider> exchangeRateProviderFactory, Func<string, IBigSymbolSubscription> subscriptionFactory, IPowerConsumingMainThreadTimerFactory timerFactory)
            : base(dynamicLeverageRepository, exchangeRateProviderFactory, subscriptionFactory, timerFactory, TimeSpan.FromMinutes(10))
        {
        }
    }
}
