/*
 * Creates a repository item provider for the strategy provider with the given id.
 */
using Mobile.Domain.Copy.StrategyProviders;
using Mobile.Domain.Repositories;

namespace Mobile.ViewModels.Apps.CopyApp.Copying.StartCopying;

public interface IStrategyProviderItemProviderFactory
{
    IRepositoryItemProvider<IStrategyProvider> Create(long itemId);
}
