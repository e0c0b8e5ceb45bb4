/*
 * Filter that lets through only plugins whose IsEnabled flag is set.
 */
using System;
using Mobile.Domain.Repositories.Collections.Filtering;

namespace Mobile.Domain.Plugin
{
    public class EnabledPluginsFilter : IRepositoryItemsFilter<IPluginInfo>
    {
        public bool MatchesTheFilter(IPluginInfo item) => item.IsEnabled;
        public event Action Changed;
    }
}
