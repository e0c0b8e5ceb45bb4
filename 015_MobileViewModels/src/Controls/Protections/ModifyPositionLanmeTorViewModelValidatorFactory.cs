/*
 * Builds ModifyPositionLanmeTorViewModelValidator instances for a given symbol, position and trade
 * side. Each Create call assembles new helper validators. It passes the value-source factories as
 * lambdas that close over the contexts, so the validator calls them itself and owns the
 * price-limit and minimum-distance sources that result.
 */
using Core.Container;
using Core.Tools.Timers.DeferredEvent;
using Mobile.Domain.Context;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Validation.LanmeTor;
using Mobile.ViewModels.Controls.Protections.Validation.Price;
using Mobile.ViewModels.Validation.Protection;

namespace Mobile.ViewModels.Controls.Protections;

/// <summary>
/// Registered per dependency, whereas ModifyPositionLanmeTorViewModelFactory, which receives this
/// factory, is registered as a single instance.
/// </summary>
[Export(InstanceKind.PerDependency, typeof(IModifyPositionLanmeTorViewModelValidatorFactory))]
public class ModifyPositionLanmeTorViewModelValidatorFactory : IModifyPositionLanmeTorViewModelValidatorFactory
{
    private readonly IDeferredEventsFactory _deferredEventsFactory;
    private readonly IModifyMarketOrderMinDistanceValueSourcesFactory _modifyMarketOrderMinDistanceValueSourcesFactory;
    private readonly ILanmeTorPriceLimitValueSourceFactory _priceLimitValueSourceFactory;
    private readonly IProtectionValidationMessageProvider _protectionValidationMessageProvider;

    public ModifyPositionLanmeTorViewModelValidatorFactory(IDeferredEventsFactory deferredEventsFactory,
                                                             ILanmeTorPriceLimitValueSourceFactory priceLimitValueSourceFactory,
                                                             IModifyMarketOrderMinDistanceValueSourcesFactory modifyMarketOrderMinDistanceValueSourcesFactory,
                                                             IProtectionValidationMessageProvider protectionValidationMessageProvider)
    {
        _deferredEventsFactory = deferredEventsFactory;
        _priceLimitValueSourceFactory = priceLimitValueSourceFactory;
        _modifyMarketOrderMinDistanceValueSourcesFactory = modifyMarketOrderMinDistanceValueSourcesFactory;
        _protectionValidationMessageProvider = protectionValidationMessageProvider;
    }

    public IModifyPositionLanmeTorViewModelValidator Create(ISymbolContext symbolContext,
                                                              IPositionContext positionContext,
                                                              IContext<Domain.Traders.TradeSide> tradeSideContext)
    {
        // MinLanmeTorPipsValueValidator receives the trade-side context and true, the same pattern
        // the stop-loss factory uses for MinStopLossPipsValueValidator. The price-limit source is
        // the market-order variant, built from the symbol and trade-side contexts. The distance
        // source is built from the symbol and position contexts. Both lambdas defer creation until
        // the validator's constructor invokes each one once.
        return new ModifyPositionLanmeTorViewModelValidator(positionContext,
                                                              _deferredEventsFactory,
                                                              new MinLanmeTorPipsValueValidator(tradeSideContext,
                                                                                                  true,
                                                                                                  _protectionValidationMessageProvider),
                                                              new LanmeTorBuySellPriceValidator(),
                                                              () => _priceLimitValueSourceFactory.CreateForMarketOrder(symbolContext,
                                                                                                                       tradeSideContext),
                                                              () => _modifyMarketOrderMinDistanceValueSourcesFactory.CreateMinLanmeTorDistanceValueSource(symbolContext,
                                                                                                                                                           positionContext));
    }
}
