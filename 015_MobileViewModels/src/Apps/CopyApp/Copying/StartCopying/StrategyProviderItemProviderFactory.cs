using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.Repositories;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.StartCopying;

[Export(typeof(IStrategyProviderItemProviderFactory))]
public sealed class StrategyProviderItemProviderFactory(IFilteredStrategyProviderRepository strategyProviderRepository) : IStrategyProviderItemProviderFactory
{
    /// <summary>
    /// Each call returns a new provider bound to one strategy id, reading from the strategy list.
    /// </summary>
    public IRepositoryItemProvider<IStrategyProvider> Create(long itemId) => new RepositoryItemProvider<IStrategyProvider>(itemId, strategyProviderRepository);
}
