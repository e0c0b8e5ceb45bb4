/*
 * Chooses the validity value source for a pending-order protection by its runtime type. Stop-loss
 * protections get a source that checks against stop-loss and Gsl price limits. The two LanmeTor
 * order protection classes get one that checks against a LanmeTor price limit. Each call builds a
 * new source and a new buy/sell price validator, while the limit value source factories are held
 * once by this singleton.
 */
using System;
using Mobile.Domain.Context;
using Mobile.Domain.Protection;
using Mobile.Domain.Protection.LanmeTor;
using Mobile.Domain.Traders;
using Mobile.ViewModels.Chart.Trades.Positions.Protection;
using Mobile.ViewModels.Controls.Protections;
using Mobile.ViewModels.Controls.Protections.Validation.Price;
using Core.Container;

namespace Mobile.ViewModels.Chart.Trades.PendingOrders.Protection
{
    [Export(InstanceKind.Singleton, typeof(IPendingOrderProtectionIsValidValueSourceFactory))]
    public class PendingOrderProtectionIsValidValueSourceFactory : IPendingOrderProtectionIsValidValueSourceFactory
    {
        private readonly IGslPriceLimitValueSourceFactory _gslPriceLimitValueSourceFactory;
        private readonly IStopLossPriceLimitValueSourceFactory _stopLossPriceLimitValueSourceFactory;
        private readonly ILanmeTorPriceLimitValueSourceFactory _lanmeTorPriceLimitValueSourceFactory;

        public PendingOrderProtectionIsValidValueSourceFactory(
            IStopLossPriceLimitValueSourceFactory stopLossPriceLimitValueSourceFactory,
            IGslPriceLimitValueSourceFactory gslPriceLimitValueSourceFactory,
            ILanmeTorPriceLimitValueSourceFactory lanmeTorPriceLimitValueSourceFactory)
        {
            _stopLossPriceLimitValueSourceFactory = stopLossPriceLimitValueSourceFactory;
            _gslPriceLimitValueSourceFactory = gslPriceLimitValueSourceFactory;
            _lanmeTorPriceLimitValueSourceFactory = lanmeTorPriceLimitValueSourceFactory;
        }

        public IProtectionIsValidValueSource Create(
            ISymbolContext symbolContext,
            IContext<TradeSide> tradeSideContext,
            IEntryPriceContextDisposable entryPriceContextDisposable,
            IPendingOrderProtection pendingOrderProtection,
            IProtectionPriceValueSource protectionPriceValueSource)
        {
            // Cases are tried top to bottom, so an object that implements IStopLossProtection is
            // handled as a stop loss even if it would also match a later case.
            switch (pendingOrderProtection)
            {
                case IStopLossProtection stopLossProtection:

                    // The stop-loss source also receives the protection itself, whose IsGuaranteed
                    // flag it passes to the validator.
                    return new StopLossPendingOrderProtectionIsValidValueSource(symbolContext, tradeSideContext, entryPriceContextDisposable, protectionPriceValueSource, _stopLossPriceLimitValueSourceFactory,
                        _gslPriceLimitValueSourceFactory,
                        new StopLossBuySellPriceValidator(),
                        stopLossProtection);

                case OrderLanmeTorProtection _:
                case OrderPrototypeLanmeTorProtection _:

                    return new LanmeTorPendingOrderProtectionIsValidValueSource(symbolContext, tradeSideContext, entryPriceContextDisposable, protectionPriceValueSource, _lanmeTorPriceLimitValueSourceFactory,
                        new LanmeTorBuySellPriceValidator());

                // Any other protection type throws ArgumentOutOfRangeException, which surfaces
                // from the chart protection view model's constructor.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
