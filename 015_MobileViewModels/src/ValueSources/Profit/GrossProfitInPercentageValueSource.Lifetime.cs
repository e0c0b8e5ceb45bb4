using Mobile.Domain.Account;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.ValueSources.Profit;

public partial class GrossProfitInPercentageValueSource
{
    /// <summary>
    /// Takes ownership of <paramref name="numeratorValueSource"/>; the share follows it and every
    /// update of the account (its balance is the denominator).
    /// </summary>
    public GrossProfitInPercentageValueSource(
        IValueSourcePerDependency<decimal?> numeratorValueSource,
        ITradingAccountInfoRepository tradingAccountInfoRepository)
    {
        _numeratorValueSource = numeratorValueSource;
        _tradingAccountInfoRepository = tradingAccountInfoRepository;

        _numeratorValueSource.Invalidated += OnUpdated;
        _tradingAccountInfoRepository.TradingAccountInfo.UpdatedEvent.AddListener(this);
    }

    public override void Dispose()
    {
        _numeratorValueSource.Invalidated -= OnUpdated;
        _tradingAccountInfoRepository.TradingAccountInfo.UpdatedEvent.RemoveListener(this);
        _numeratorValueSource.Dispose();
        base.Dispose();
    }
}
