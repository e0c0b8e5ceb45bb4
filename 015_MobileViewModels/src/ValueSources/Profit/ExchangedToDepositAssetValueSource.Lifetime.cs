using Mobile.Domain.Exchangers;
using Mobile.Domain.Symbols;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.ValueSources.Profit;

public sealed partial class ExchangedToDepositAssetValueSource
{
    /// <summary>
    /// Takes ownership of <paramref name="innerSource"/>, an amount in <paramref name="fromAsset"/>;
    /// the exchanger it creates converts that asset to the deposit asset.
    /// </summary>
    public ExchangedToDepositAssetValueSource(
        IDepositDeferExchangerFactory depositDeferExchangerFactory,
        IAsset fromAsset,
        IValueSourcePerDependency<decimal?> innerSource)
    {
        _innerSource = innerSource;
        _exchanger = depositDeferExchangerFactory.CreateExchangerToDepositAssetFrom(fromAsset);

        _innerSource.Invalidated += OnInnerSourceInvalidated;
        _exchanger.ChangedEvent.AddListener(this);
    }

    private void OnInnerSourceInvalidated()
    {
        Invalidate();
    }

    public override void Dispose()
    {
        _innerSource.Invalidated -= OnInnerSourceInvalidated;
        _exchanger.ChangedEvent.RemoveListener(this);
        _exchanger.Dispose();
        _innerSource.Dispose();
        base.Dispose();
    }
}
