using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Chart.Trades.Positions.Protection.Details;

public interface IProtectionProfitFormattedWithPrefixValueSource : IValueSourcePerDependency<string>
{
    void OnUpdated();
}
