/*
 * The constructor subscribes to the price, the limit and the side so that a change to any of them
 * invalidates the value. Dispose removes those same three handlers and disposes only the limit
 * source, because that is the only input created here.
 */
using Mobile.Domain.Context;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Controls.Protections;
using Mobile.ViewModels.Controls.Protections.Validation.Price;

namespace Mobile.ViewModels.Chart.Trades.Positions.Protection;

public partial class LanmeTorPositionProtectionIsValidValueSource
{
    /// <summary>
    /// The take profit is valid while it lies beyond the market-order take-profit limit of the
    /// symbol and side; the value follows the price, the limit and the side.
    /// </summary>
    public LanmeTorPositionProtectionIsValidValueSource(ISymbolContext symbolContext,
        IContext<TradeSide> tradeSideContext,
        IProtectionPriceValueSource protectionPriceValueSource,
        ILanmeTorPriceLimitValueSourceFactory lanmeTorPriceLimitValueSourceFactory,
        ILanmeTorBuySellPriceValidator lanmeTorBuySellPriceValidator)
    {
        _tradeSideContext = tradeSideContext;
        _protectionPriceValueSource = protectionPriceValueSource;
        _lanmeTorBuySellPriceValidator = lanmeTorBuySellPriceValidator;
        // Created here for market orders from the symbol and side contexts, so this class owns it
        // and disposes it.
        _lanmeTorPriceLimitValueSource = lanmeTorPriceLimitValueSourceFactory.CreateForMarketOrder(symbolContext, tradeSideContext);

        _protectionPriceValueSource.Invalidated += Invalidate;
        _lanmeTorPriceLimitValueSource.Invalidated += Invalidate;
        _tradeSideContext.ValueChanged += Invalidate;
    }

    public override void Dispose()
    {
        _protectionPriceValueSource.Invalidated -= Invalidate;
        _lanmeTorPriceLimitValueSource.Invalidated -= Invalidate;
        _tradeSideContext.ValueChanged -= Invalidate;
        // The price source, side context and validator came from the caller and are left to it.
        _lanmeTorPriceLimitValueSource.Dispose();
        base.Dispose();
    }
}
