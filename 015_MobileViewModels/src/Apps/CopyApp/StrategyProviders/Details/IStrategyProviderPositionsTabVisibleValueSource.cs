/*
 * A per-dependency boolean value source for whether a strategy provider's positions tab is
 * visible.
 */
using System;
using System.Linq;
using Core.Container;
using Mobile.Domain.Copy.Followers;
using Mobile.Domain.Repositories.Account;
using Mobile.Domain.ValueSources;

namespace Mobile.ViewModels.Apps.CopyApp.StrategyProviders.Details;

public interface IStrategyProviderPositionsTabVisibleValueSource : IValueSourcePerDependency<bool>
{
}
