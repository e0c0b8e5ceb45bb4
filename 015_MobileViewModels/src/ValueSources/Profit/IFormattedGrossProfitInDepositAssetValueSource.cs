/*
 * A formatted gross profit string source with two callbacks: one for a changed defer exchanger and
 * one for a changed ready status.
 */
using Mobile.Domain.Application.Ready;
using Mobile.Domain.Symbols.Exchangers.Defer;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.ValueSources.Profit;

public interface IFormattedGrossProfitInDepositAssetValueSource : IValueSourcePerDependency<string>
{
    void OnDeferExchangerChanged(IDeferExchanger deferExchanger);
    void OnIsReadyChanged(IReadyStatusProvider sender);
}
