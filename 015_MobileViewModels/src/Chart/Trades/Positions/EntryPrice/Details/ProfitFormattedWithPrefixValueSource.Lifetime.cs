/*
 * Sets up and tears down the profit text source of a position. The constructor subscribes to the
 * position's recalculations and registers this instance as a listener for the deposit asset's
 * readiness. Dispose removes both before calling the base.
 */
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Assets.DepositAsset;
using Mobile.Domain.Trading.Positions;
using Mobile.ViewModels.Instrumentation.Formatting;

namespace Mobile.ViewModels.Chart.Trades.Positions.EntryPrice.Details;

public partial class ProfitFormattedWithPrefixValueSource : IIsReadyChangedListener
{
    /// <summary>
    /// The net profit changes with every recalculation of the position; the deposit asset gives
    /// the name and digits.
    /// </summary>
    public ProfitFormattedWithPrefixValueSource(IPosition position,
        IDepositAssetProvider depositAssetProvider,
        IMoneyFormatter moneyFormatter)
    {
        _position = position;
        _depositAssetProvider = depositAssetProvider;
        _moneyFormatter = moneyFormatter;

        _position.Recalculated += OnPositionRecalculated;
        // Registers this instance as a listener, which Dispose removes again.
        _depositAssetProvider.IsReadyChangedEvent.AddListener(this);
    }

    /// <summary>
    /// A change in the deposit asset's readiness can change the text even when the profit has not
    /// changed, so this handler only marks the value stale.
    /// </summary>
    public void OnIsReadyChanged(IReadyStatusProvider sender)
    {
        Invalidate();
    }

    public override void Dispose()
    {
        _position.Recalculated -= OnPositionRecalculated;
        _depositAssetProvider.IsReadyChangedEvent.RemoveListener(this);
        base.Dispose();
    }
}
