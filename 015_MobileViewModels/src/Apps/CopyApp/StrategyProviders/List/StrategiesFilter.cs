/*
 * Decides whether a strategy provider matches the search text, which is read through the supplied
 * delegate on every check so the current value is always used.
 */
using System;
using Core.Container;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.Repositories.Collections.Filtering;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.List;

[Export(InstanceKind.Transient, typeof(IStrategiesFilter))]
public class StrategiesFilter(Func<string> getSearchText) : IStrategiesFilter, IRepositoryItemsFilter<IStrategyProvider>
{
    public bool MatchesTheFilter(IStrategyProvider strategyProvider)
    {
        var filterBase = getSearchText()?.Trim().ToLower();

        // Null or blank search text lets every provider through.
        if (string.IsNullOrWhiteSpace(filterBase))
        {
            return true;
        }

        // Case-insensitive substring match on the name, or on the nickname when details exist; "
        // Alp " matches "AlphaFX".
        return strategyProvider.Name.ToLower().Contains(filterBase) || (strategyProvider.Details != null && strategyProvider.Details.UserNickname.ToLower().Contains(filterBase));
    }

    public event Action? Changed;
}
