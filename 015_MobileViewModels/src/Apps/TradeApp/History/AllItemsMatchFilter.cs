/*
 * Repository filter that lets every item through, so applying it keeps the whole collection.
 */
using Mobile.Domain.Repositories.Collections.Filtering;
using System;

namespace Mobile.ViewModels.Apps.TradeApp.History
{
    public class AllItemsMatchFilter<T> : IRepositoryItemsFilter<T>
    {
        public bool MatchesTheFilter(T item) => true;

        public event Action Changed;
    }
}
