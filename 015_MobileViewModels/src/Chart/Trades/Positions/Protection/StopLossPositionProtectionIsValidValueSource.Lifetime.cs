/*
 * Builds and owns the inputs of the stop-loss validity value source for an open position. From the
 * symbol and trade side it makes two market-order limit sources, one for the guaranteed stop loss
 * and one for the ordinary stop loss. It gets its own worse-GSL validator from the given factory
 * function. Every input that can change the result is wired to Invalidate: price, both limits, the
 * validator, the protection and the side.
 */
using System;
using Mobile.Domain.Context;
using Mobile.Domain.Protection.StopLoss;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Controls.Protections;
using Mobile.ViewModels.Controls.Protections.Validation.Price;

namespace Mobile.ViewModels.Chart.Trades.Positions.Protection;

public partial class StopLossPositionProtectionIsValidValueSource
{
    /// <summary>
    /// The stop loss is valid while it does not worsen a guaranteed stop loss and lies beyond the
    /// market-order stop-loss (and, when guaranteed, guaranteed stop-loss) limit; the value
    /// follows the price, both limits, the side and the worse-GSL check.
    /// </summary>
    public StopLossPositionProtectionIsValidValueSource(ISymbolContext symbolContext,
        IContext<TradeSide> tradeSideContext,
        IProtectionPriceValueSource protectionPriceValueSource,
        IGslPriceLimitValueSourceFactory gslPriceLimitValueSourceFactory,
        IStopLossPriceLimitValueSourceFactory stopLossPriceLimitValueSourceFactory,
        IStopLossBuySellPriceValidator stopLossBuySellPriceValidator,
        IStopLossPositionProtection stopLossPositionProtection,
        Func<IModifyPositionWorseGslValidator> modifyPositionWorseGslValidatorFactory)
    {
        _tradeSideContext = tradeSideContext;
        _protectionPriceValueSource = protectionPriceValueSource;
        _stopLossBuySellPriceValidator = stopLossBuySellPriceValidator;
        _stopLossPositionProtection = stopLossPositionProtection;
        // Both limit sources are created here for the market-order case and belong to this object,
        // which is why Dispose disposes them. The guaranteed one is made even when the stop loss
        // is not guaranteed.
        _guaranteedStopLossPriceLimitValueSource = gslPriceLimitValueSourceFactory.CreateForMarketOrder(symbolContext, tradeSideContext);
        _stopLossPriceLimitValueSource = stopLossPriceLimitValueSourceFactory.CreateForMarketOrder(symbolContext, tradeSideContext);
        _modifyPositionWorseGslValidator = modifyPositionWorseGslValidatorFactory();

        _protectionPriceValueSource.Invalidated += Invalidate;
        _guaranteedStopLossPriceLimitValueSource.Invalidated += Invalidate;
        _stopLossPriceLimitValueSource.Invalidated += Invalidate;
        _modifyPositionWorseGslValidator.Invalidated += Invalidate;
        _stopLossPositionProtection.Updated += Invalidate;
        _tradeSideContext.ValueChanged += Invalidate;
    }

    /// <summary>
    /// Handlers are removed first, then only the objects created in the constructor are disposed.
    /// The price source, the protection and the side context are passed in, so they are only
    /// unsubscribed.
    /// </summary>
    public override void Dispose()
    {
        _protectionPriceValueSource.Invalidated -= Invalidate;
        _guaranteedStopLossPriceLimitValueSource.Invalidated -= Invalidate;
        _stopLossPriceLimitValueSource.Invalidated -= Invalidate;
        _modifyPositionWorseGslValidator.Invalidated -= Invalidate;
        _stopLossPositionProtection.Updated -= Invalidate;
        _tradeSideContext.ValueChanged -= Invalidate;
        _guaranteedStopLossPriceLimitValueSource.Dispose();
        _stopLossPriceLimitValueSource.Dispose();
        _modifyPositionWorseGslValidator.Dispose();
        base.Dispose();
    }
}
