/*
 * A filter over strategy providers that can test a single provider and signals through Changed, so
 * its holders can filter again.
 */
using System;
using Core.Container;
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.Repositories.Collections.Filtering;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.List;

public interface IStrategiesFilter : IRepositoryItemsFilter<IStrategyProvider>
{
    bool MatchesTheFilter(IStrategyProvider strategyProvider);
    event Action? Changed;
}
