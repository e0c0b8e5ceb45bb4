/*
 * Keeps a formatted money value in step with its inputs. The constructor subscribes to the owned
 * amount's Invalidated event and registers this instance with the deposit asset provider's
 * readiness event, so a change in either invalidates the text. Dispose undoes both subscriptions
 * before it disposes the owned amount and then the base.
 */
using Mobile.Domain.Assets.DepositAsset;
using Mobile.Domain.ValueSources;
using Mobile.ViewModels.Instrumentation.Formatting;

namespace Mobile.ViewModels.ValueSources.Profit;

public sealed partial class MoneyFormattingFromDepositAssetValueSource
{
    /// <summary>
    /// Takes ownership of <paramref name="valueSource"/>: the text follows it and the deposit
    /// asset, and it is disposed with this source.
    /// </summary>
    public MoneyFormattingFromDepositAssetValueSource(
        IValueSourcePerDependency<decimal?> valueSource,
        IMoneyFormatter moneyFormatter,
        IDepositAssetProvider depositAssetProvider)
    {
        _moneyValueSource = valueSource;
        _moneyFormatter = moneyFormatter;
        _depositAssetProvider = depositAssetProvider;

        _moneyValueSource.Invalidated += OnMoneyValueInvalidated;
        _depositAssetProvider.IsReadyChangedEvent.AddListener(this);
    }

    private void OnMoneyValueInvalidated()
    {
        Invalidate();
    }

    public override void Dispose()
    {
        // Detaching the handler first drops the owned source's reference to this instance before
        // that source is disposed.
        _moneyValueSource.Invalidated -= OnMoneyValueInvalidated;
        _depositAssetProvider.IsReadyChangedEvent.RemoveListener(this);
        _moneyValueSource.Dispose();
        base.Dispose();
    }
}
