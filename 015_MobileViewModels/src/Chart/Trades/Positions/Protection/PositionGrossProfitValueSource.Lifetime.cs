/*
 * Sets up and tears down the gross profit value source for an open position's protection. The
 * position is taken from the protection once, at construction, and that same instance is
 * unsubscribed in Dispose. The price source, both position events and deposit asset readiness all
 * lead to invalidation, and Dispose removes exactly those subscriptions before disposing the base.
 */
using Mobile.Domain.Assets.DepositAsset;
using Mobile.Domain.Protection;
using Mobile.Domain.Trade.Calculations;
using Mobile.Domain.Trading.Positions;

namespace Mobile.ViewModels.Chart.Trades.Positions.Protection;

public partial class PositionGrossProfitValueSource
{
    /// <summary>
    /// Follows the protection price, the position (its conversion rate changes with every
    /// recalculation) and the deposit asset readiness.
    /// </summary>
    public PositionGrossProfitValueSource(IPositionProtection positionProtection,
        IProfitCalculationService profitCalculationService,
        IProtectionPriceValueSource protectionPriceValueSource,
        IDepositAssetProvider depositAssetProvider)
    {
        _positionProtection = positionProtection;
        _position = positionProtection.Position;
        _profitCalculationService = profitCalculationService;
        _protectionPriceValueSource = protectionPriceValueSource;
        _depositAssetProvider = depositAssetProvider;

        _protectionPriceValueSource.Invalidated += ProtectionPriceValueSourceOnInvalidated;
        _position.Recalculated += OnPositionChanged;
        _position.Updated += OnPositionChanged;
        _depositAssetProvider.IsReadyChangedEvent.AddListener(this);
    }

    /// <summary>
    /// Both position events pass the position, but it is not used: any change only marks the value
    /// for recalculation.
    /// </summary>
    private void OnPositionChanged(IPosition position)
    {
        Invalidate();
    }

    public override void Dispose()
    {
        _protectionPriceValueSource.Invalidated -= ProtectionPriceValueSourceOnInvalidated;
        _position.Recalculated -= OnPositionChanged;
        _position.Updated -= OnPositionChanged;
        _depositAssetProvider.IsReadyChangedEvent.RemoveListener(this);
        base.Dispose();
    }
}
