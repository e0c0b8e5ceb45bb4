/*
 * String value source for a protection's profit text. Its OnUpdated method also serves as the
 * handler for the events it follows.
 */
using Mobile.Domain.Assets.DepositAsset;
using Mobile.Domain.Listeners;
using Mobile.ViewModels.Instrumentation.Formatting;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Chart.Trades.Positions.Protection.Details;

public interface IProtectionProfitFormattedWithPrefixValueSource : IValueSourcePerDependency<string>
{
    void OnUpdated();
}
