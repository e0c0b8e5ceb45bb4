using Core.Tools.Extensions;

namespace Mobile.Domain.Repositories.Collections.Filtering;

/// <summary>
/// Works with <see cref="FilteredRepositoryItemsCollection{T}"/> or descendants as a simple filter of <see cref="RepositoryItems{T}"/> items.
/// </summary>
/// <typeparam name="T"></typeparam>
public class RepositoryItemsRelayFilter<T> : IRepositoryItemsFilter<T>
{
    private readonly Predicate<T> _filterPredicate;

    public RepositoryItemsRelayFilter(Predicate<T> filterPredicate)
    {
        _filterPredicate = filterPredicate;
    }

    /// <summary>
    /// The predicate runs again on every filtering pass. If it reads state that can change, call
    /// RaiseFilterChanged after that change, because nothing else raises Changed.
    /// </summary>
    public bool MatchesTheFilter(T item)
    {
        return _filterPredicate(item);
    }

    public event Action? Changed;

    /// <summary>
    /// Raises filter changed event which will result in refiltering of items by <see cref="FilteredRepositoryItemsCollection{T}"/> on which is this filter set.
    /// </summary>
    public void RaiseFilterChanged()
    {
        Changed.Raise();
    }
}
