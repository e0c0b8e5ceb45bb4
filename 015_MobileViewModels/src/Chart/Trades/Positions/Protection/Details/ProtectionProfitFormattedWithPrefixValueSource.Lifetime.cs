/*
 * Sets up and tears down a protection's profit text. The constructor creates a gross profit source
 * from the protection and its line price. It routes that source's invalidations and the
 * protection's updates to OnUpdated. Dispose removes both subscriptions and disposes the gross
 * profit source.
 */
using Mobile.Domain.Assets.DepositAsset;
using Mobile.Domain.Protection;
using Mobile.ViewModels.Instrumentation.Formatting;

namespace Mobile.ViewModels.Chart.Trades.Positions.Protection.Details;

public partial class ProtectionProfitFormattedWithPrefixValueSource
{
    private readonly IProtection _protection;

    /// <summary>
    /// Owns the gross profit source it creates for the protection; the text follows it and the
    /// protection's updates.
    /// </summary>
    public ProtectionProfitFormattedWithPrefixValueSource(
        IProtection protection,
        IProtectionGrossProfitValueSourceFactory protectionGrossProfitValueSourceFactory,
        IProtectionPriceValueSource protectionPriceValueSource,
        IDepositAssetProvider depositAssetProvider,
        IMoneyFormatter moneyFormatter)
    {
        _protection = protection;
        _depositAssetProvider = depositAssetProvider;
        _moneyFormatter = moneyFormatter;
        // Created here, so this instance owns it. The protection price source is only passed on;
        // it is not stored or disposed here.
        _protectionProfitValueSource = protectionGrossProfitValueSourceFactory.Create(protection, protectionPriceValueSource);

        _protectionProfitValueSource.Invalidated += OnUpdated;
        _protection.Updated += OnUpdated;
    }

    public override void Dispose()
    {
        _protectionProfitValueSource.Invalidated -= OnUpdated;
        _protection.Updated -= OnUpdated;
        // Disposed only after unsubscribing, so no OnUpdated call arrives from it during teardown.
        _protectionProfitValueSource.Dispose();
        base.Dispose();
    }
}
