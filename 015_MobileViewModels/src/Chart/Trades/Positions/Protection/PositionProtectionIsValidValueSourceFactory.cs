/*
 * Chooses how a position protection's edited price is validated by matching the protection's
 * runtime type. Stop losses on open positions and on prototypes share the stop-loss validity
 * source, and both LanmeTor types share the LanmeTor one. Any other type throws
 * ArgumentOutOfRangeException. The limit-source factories are held for the lifetime scope, while
 * each call creates a fresh buy/sell validator.
 */
using System;
using Core.Container;
using Mobile.Domain.Context;
using Mobile.Domain.Protection;
using Mobile.Domain.Protection.StopLoss;
using Mobile.Domain.Protection.LanmeTor;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Apps.TradeApp.Orders.CreateOrder.Market;
using Mobile.ViewModels.Controls.Protections;
using Mobile.ViewModels.Controls.Protections.Validation.Price;

namespace Mobile.ViewModels.Chart.Trades.Positions.Protection;

[Export(InstanceKind.PerLifetimeScope, typeof(IPositionProtectionIsValidValueSourceFactory))]
public class PositionProtectionIsValidValueSourceFactory : IPositionProtectionIsValidValueSourceFactory
{
    private readonly IGslPriceLimitValueSourceFactory _gslPriceLimitValueSourceFactory;
    /// <summary>
    /// This factory stores the Func but never invokes it; it passes the Func on, so the receiving
    /// source decides when a validator is built.
    /// </summary>
    private readonly Func<IModifyPositionWorseGslValidator> _modifyPositionWorseGslValidatorFactory;
    private readonly IStopLossPriceLimitValueSourceFactory _stopLossPriceLimitValueSourceFactory;
    private readonly ILanmeTorPriceLimitValueSourceFactory _lanmeTorPriceLimitValueSourceFactory;

    public PositionProtectionIsValidValueSourceFactory(
      ILanmeTorPriceLimitValueSourceFactory lanmeTorPriceLimitValueSourceFactory,
      IStopLossPriceLimitValueSourceFactory stopLossPriceLimitValueSourceFactory,
      IGslPriceLimitValueSourceFactory gslPriceLimitValueSourceFactory,
      Func<IModifyPositionWorseGslValidator> modifyPositionWorseGslValidatorFactory)
    {
        _lanmeTorPriceLimitValueSourceFactory = lanmeTorPriceLimitValueSourceFactory;
        _stopLossPriceLimitValueSourceFactory = stopLossPriceLimitValueSourceFactory;
        _gslPriceLimitValueSourceFactory = gslPriceLimitValueSourceFactory;
        _modifyPositionWorseGslValidatorFactory = modifyPositionWorseGslValidatorFactory;
    }

    public IProtectionIsValidValueSource Create(ISymbolContext symbolContext,
      IContext<TradeSide> tradeSideContext,
      IPositionProtection positionProtection,
      IProtectionPriceValueSource protectionPriceValueSource)
    {
        // Cases are tried in order and the first match wins. A null protection matches no type
        // pattern, so it falls to default and throws.
        switch (positionProtection)
        {
            case StopLossPositionProtection stopLossPositionProtection:
                return new StopLossPositionProtectionIsValidValueSource(
                  symbolContext,
                  tradeSideContext,
                  protectionPriceValueSource,
                  _gslPriceLimitValueSourceFactory,
                  _stopLossPriceLimitValueSourceFactory,
                  new StopLossBuySellPriceValidator(),
                  stopLossPositionProtection,
                  _modifyPositionWorseGslValidatorFactory);

            // This case is kept apart from the one above because each pattern binds a variable of
            // a different type, yet both end up as the same constructor argument.
            case PositionPrototypeStopLoss positionPrototypeStopLoss:
                return new StopLossPositionProtectionIsValidValueSource(
                  symbolContext,
                  tradeSideContext,
                  protectionPriceValueSource,
                  _gslPriceLimitValueSourceFactory,
                  _stopLossPriceLimitValueSourceFactory,
                  new StopLossBuySellPriceValidator(),
                  positionPrototypeStopLoss,
                  _modifyPositionWorseGslValidatorFactory);

            // No variable is bound here because the LanmeTor source never receives the protection
            // itself, only the price, trade side, symbol context and limit factory.
            case LanmeTorPositionProtection:
            case PositionPrototypeLanmeTor:
                return new LanmeTorPositionProtectionIsValidValueSource(
                  symbolContext,
                  tradeSideContext,
                  protectionPriceValueSource,
                  _lanmeTorPriceLimitValueSourceFactory,
                  new LanmeTorBuySellPriceValidator());

            default: throw new ArgumentOutOfRangeException();
        }
    }
}
