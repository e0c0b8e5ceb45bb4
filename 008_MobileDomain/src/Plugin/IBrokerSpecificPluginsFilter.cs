using System;
using Mobile.Domain.Repositories.Collections.Filtering;

namespace Mobile.Domain.Plugin
{
    /// <summary>
    /// Hides plugins limited to some brokers from traders of other brokers.
    /// </summary>
    public interface IBrokerSpecificPluginsFilter : IRepositoryItemsFilter<IPluginInfo>, IDisposable
    {
    }
}
