/*
 * Sets up a gross profit source for a fixed symbol and pip count whose only changing input is the
 * notional volume source. Each volume invalidation invalidates the profit. On disposal the volume
 * source is detached and disposed before the base cleanup runs.
 */
using Mobile.Domain.Symbols;
using Mobile.Domain.Trade.Calculations;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.ValueSources.Profit;

public sealed partial class GrossProfitInQuoteAssetValueSource
{
    /// <summary>
    /// Takes ownership of <paramref name="notionalVolumeValueSource"/>; the profit follows it.
    /// </summary>
    public GrossProfitInQuoteAssetValueSource(
        ISymbol symbol,
        decimal pips,
        IProfitCalculationService profitCalculationService,
        IValueSourcePerDependency<decimal?> notionalVolumeValueSource)
    {
        _symbol = symbol;
        _pips = pips;
        _profitCalculationService = profitCalculationService;
        _notionalVolumeValueSource = notionalVolumeValueSource;

        _notionalVolumeValueSource.Invalidated += OnVolumeInvalidated;
    }

    private void OnVolumeInvalidated()
    {
        Invalidate();
    }

    public override void Dispose()
    {
        // The handler is detached before disposal, so the volume source cannot call back into this
        // object while it is being torn down.
        _notionalVolumeValueSource.Invalidated -= OnVolumeInvalidated;
        _notionalVolumeValueSource.Dispose();
        base.Dispose();
    }
}
