/*
 * Computes the gross profit, in the deposit asset, of an open position if it closed at the
 * protection line's current price. It takes the conversion rate from the position itself rather
 * than building an exchanger. It returns null when the deposit asset isn't ready, no price is set
 * or no rate is known. The listener callbacks and the price source's invalidation all just mark
 * the value for recalculation.
 */
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Assets.DepositAsset;
using Mobile.Domain.Extensions;
using Mobile.Domain.Protection;
using Mobile.Domain.Symbols;
using Mobile.Domain.Symbols.Exchangers.Defer;
using Mobile.Domain.Trade.Calculations;
using Mobile.Domain.Trading.Positions;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Chart.Trades.Positions.Protection;

public partial class PositionGrossProfitValueSource : ValueSourcePerDependency<decimal?>, IProtectionGrossProfitValueSource, IDeferExchangerChangedListener, IIsReadyChangedListener
{
    private readonly IDepositAssetProvider _depositAssetProvider;
    private readonly IPosition _position;
    private readonly IPositionProtection _positionProtection;
    private readonly IProfitCalculationService _profitCalculationService;
    private readonly IProtectionPriceValueSource _protectionPriceValueSource;


    public void OnDeferExchangerChanged(IDeferExchanger deferExchanger)
    {
        Invalidate();
    }

    public void OnIsReadyChanged(IReadyStatusProvider sender)
    {
        Invalidate();
    }

    private void ProtectionPriceValueSourceOnInvalidated()
    {
        Invalidate();
    }

    protected override decimal? CalculateValue()
    {
        // A deposit asset that isn't ready gives null here, and the method stops before reading
        // any other input.
        var depositAsset = TryGetDepositAsset();

        if (depositAsset == null)
        {
            return null;
        }

        if (_protectionPriceValueSource.Value == null)
        {
            return null;
        }

        // The rate comes from the position's own quote-to-deposit conversion, so there is no
        // exchanger to create or cache.
        var quoteToDepositConversionRate = _positionProtection.Position.GetQuoteToDepositConversionRate();

        if (!quoteToDepositConversionRate.HasValue)
        {
            return null;
        }

        // Side, entry price, size and pip position all come from the position. Only the price
        // comes from the protection's value source, converted from double to decimal.
        return _profitCalculationService.CalculateGrossProfitInDepositAsset(
            _positionProtection.Position.TradeSide,
            (decimal)_protectionPriceValueSource.Value.Value,
            _positionProtection.Position.EntryPrice,
            _positionProtection.Position.Size,
            quoteToDepositConversionRate.Value,
            depositAsset.Info.Digits,
            _positionProtection.Position.SymbolPipPosition);
    }

    private IAsset? TryGetDepositAsset()
    {
        if (_depositAssetProvider.IsNotReady())
        {
            return null;
        }

        return _depositAssetProvider.DepositAsset;
    }
}
