/*
 * Predicate over items, contravariant in T, paired with a parameterless Changed event.
 */
using System;

namespace Mobile.Domain.Repositories.Collections.Filtering
{
    public interface IRepositoryItemsFilter<in T>
    {
        bool MatchesTheFilter(T item);

        event Action Changed;
    }
}
