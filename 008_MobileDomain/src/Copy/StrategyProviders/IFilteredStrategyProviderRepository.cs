/*
 * Adds paging state to the base strategy provider repository: CanLoadMore with its change event,
 * plus a SortingApplied notification.
 */
using System;
using Mobile.Domain.Application.Ready;

namespace Mobile.Domain.Copy.StrategyProviders
{
    public interface IFilteredStrategyProviderRepository : IStrategyProviderRepositoryBase
    {
        bool CanLoadMore { get; }
        event Action CanLoadMoreChanged;
        event Action SortingApplied;
    }
}
