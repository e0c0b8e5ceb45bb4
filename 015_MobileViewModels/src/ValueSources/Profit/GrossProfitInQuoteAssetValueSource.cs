/*
 * Computes gross profit in the symbol's quote asset for a fixed pip distance, taking the volume
 * from another value source; while that volume is null the result is null.
 */
using Mobile.Domain.Symbols;
using Mobile.Domain.Trade.Calculations;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.ValueSources.Profit;

public sealed partial class GrossProfitInQuoteAssetValueSource : ValueSourcePerDependency<decimal?>
{
    private readonly IValueSourcePerDependency<decimal?> _notionalVolumeValueSource;
    private readonly decimal _pips;
    private readonly IProfitCalculationService _profitCalculationService;
    private readonly ISymbol _symbol;

    protected override decimal? CalculateValue()
    {
        var volumeValue = _notionalVolumeValueSource.Value;
        return volumeValue != null ? _profitCalculationService.CalculateGrossProfitInQuoteAsset(_symbol, volumeValue.Value, _pips) : default(decimal?);
    }
}
