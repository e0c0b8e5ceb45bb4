/*
 * Sets up and tears down the gross profit value source for a pending order's protection. The
 * constructor stores its services, wires one handler to both the price source's Invalidated event
 * and the protection's Updated event, and registers with the deposit asset readiness event.
 * Dispose removes that same set, then releases the exchanger, then disposes the base.
 */
using Mobile.Domain.Assets.DepositAsset;
using Mobile.Domain.Protection;
using Mobile.Domain.Symbols.Exchangers;
using Mobile.Domain.Trade.Calculations;

namespace Mobile.ViewModels.Chart.Trades.Positions.Protection;

public partial class PendingOrderGrossProfitValueSource
{
    /// <summary>
    /// The exchanger is made on the first calculation (it needs the deposit asset); the price
    /// source and the deposit asset readiness are followed from the start.
    /// </summary>
    public PendingOrderGrossProfitValueSource(IProtection protection,
        IProfitCalculationService profitCalculationService,
        IProtectionPriceValueSource protectionPriceValueSource,
        IDeferExchangerFactory deferExchangerFactory,
        IDepositAssetProvider depositAssetProvider)
    {
        _protection = protection;
        _profitCalculationService = profitCalculationService;
        _protectionPriceValueSource = protectionPriceValueSource;
        _deferExchangerFactory = deferExchangerFactory;
        _depositAssetProvider = depositAssetProvider;

        _protectionPriceValueSource.Invalidated += ProtectionPriceValueSourceOnInvalidated;
        _protection.Updated += ProtectionPriceValueSourceOnInvalidated;
        _depositAssetProvider.IsReadyChangedEvent.AddListener(this);
    }

    public override void Dispose()
    {
        _protectionPriceValueSource.Invalidated -= ProtectionPriceValueSourceOnInvalidated;
        _protection.Updated -= ProtectionPriceValueSourceOnInvalidated;
        _depositAssetProvider.IsReadyChangedEvent.RemoveListener(this);

        // The exchanger exists only once a calculation has made it, so it may still be null here.
        // Its listener is removed before it is disposed, and the field is cleared so a second
        // Dispose skips it.
        if (_deferExchanger != null)
        {
            _deferExchanger.ChangedEvent.RemoveListener(this);
            _deferExchanger.Dispose();
            _deferExchanger = null;
        }

        base.Dispose();
    }
}
