/*
 * Builds ModifyPositionStopLossViewModelValidator instances for a symbol, position and trade side.
 * Unlike the LanmeTor factory, it forwards its value-source factories as objects rather than
 * wrapping them in lambdas, which leaves their use to the validator. It also forwards a delegate
 * that makes the worse-GSL check from a position context. The minimum-pips validator and the
 * buy/sell price validator are created new on each call.
 */
using System;
using Core.Container;
using Core.Tools.Timers.DeferredEvent;
using Mobile.Domain.Context;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation.StopLoss;
using Mobile.ViewModels.Controls.Protections.Validation.Price;
using Mobile.ViewModels.Validation.Protection;

namespace Mobile.ViewModels.Controls.Protections;

/// <summary>
/// Per-dependency registration, so each consumer gets its own factory instance.
/// </summary>
[Export(InstanceKind.PerDependency, typeof(IModifyPositionStopLossViewModelValidatorFactory))]
public class ModifyPositionStopLossViewModelValidatorFactory : IModifyPositionStopLossViewModelValidatorFactory
{
    private readonly IDeferredEventsFactory _deferredEventsFactory;
    /// <summary>
    /// Two limit factories are kept because a stop loss may be guaranteed.
    /// StopLossBuySellPriceValidator takes both a guaranteed limit and a plain limit, and checks
    /// the guaranteed one only when its flag is set.
    /// </summary>
    private readonly IGslPriceLimitValueSourceFactory _gslPriceLimitValueSourceFactory;
    private readonly IModifyMarketOrderMinDistanceValueSourcesFactory _modifyMarketOrderMinDistanceValueSourcesFactory;
    /// <summary>
    /// Forwarded as a delegate taking a position context, which leaves creation of the worse-GSL
    /// validator to the stop-loss view-model validator.
    /// </summary>
    private readonly Func<IPositionContext,IModifyPositionWorseGslValidator> _modifyPositionWorseGslValidatorFactory;
    private readonly IProtectionValidationMessageProvider _protectionValidationMessageProvider;
    private readonly IStopLossPriceLimitValueSourceFactory _stopLossPriceLimitValueSourceFactory;

    public ModifyPositionStopLossViewModelValidatorFactory(IDeferredEventsFactory deferredEventsFactory,
                                                           IGslPriceLimitValueSourceFactory gslPriceLimitValueSourceFactory,
                                                           IStopLossPriceLimitValueSourceFactory stopLossPriceLimitValueSourceFactory,
                                                           IModifyMarketOrderMinDistanceValueSourcesFactory modifyMarketOrderMinDistanceValueSourcesFactory,
                                                           IProtectionValidationMessageProvider protectionValidationMessageProvider,
                                                           Func<IPositionContext,IModifyPositionWorseGslValidator> modifyPositionWorseGslValidatorFactory)
    {
        _deferredEventsFactory = deferredEventsFactory;
        _gslPriceLimitValueSourceFactory = gslPriceLimitValueSourceFactory;
        _stopLossPriceLimitValueSourceFactory = stopLossPriceLimitValueSourceFactory;
        _modifyMarketOrderMinDistanceValueSourcesFactory = modifyMarketOrderMinDistanceValueSourcesFactory;
        _protectionValidationMessageProvider = protectionValidationMessageProvider;
        _modifyPositionWorseGslValidatorFactory = modifyPositionWorseGslValidatorFactory;
    }

    public IModifyPositionStopLossViewModelValidator Create(ISymbolContext symbolContext,
                                                            IPositionContext positionContext,
                                                            IContext<Domain.Traders.TradeSide> tradeSideContext)
    {
        // The argument order follows the validator constructor. The contexts come first (symbol,
        // trade side, position), then deferred events, then the two per-call validators, then the
        // three factories and finally the worse-GSL delegate.
        return new ModifyPositionStopLossViewModelValidator(symbolContext,
                                                            tradeSideContext,
                                                            positionContext,
                                                            _deferredEventsFactory,
                                                            new MinStopLossPipsValueValidator(tradeSideContext,
                                                                                              true,
                                                                                              _protectionValidationMessageProvider),
                                                            new StopLossBuySellPriceValidator(),
                                                            _modifyMarketOrderMinDistanceValueSourcesFactory,
                                                            _gslPriceLimitValueSourceFactory,
                                                            _stopLossPriceLimitValueSourceFactory,
                                                            _modifyPositionWorseGslValidatorFactory);
    }
}
