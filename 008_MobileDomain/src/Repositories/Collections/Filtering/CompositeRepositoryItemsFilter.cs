namespace Mobile.Domain.Repositories.Collections.Filtering;

/// <summary>
/// An item matches only when it matches every inner filter. Changed is forwarded to the inner
/// filters, so a change of any of them is seen by the subscriber and this filter keeps no
/// handler of its own that would need to be detached.
/// </summary>
public class CompositeRepositoryItemsFilter<T> : IRepositoryItemsFilter<T>
{
    private readonly IRepositoryItemsFilter<T>[] _filters;

    public CompositeRepositoryItemsFilter(params IRepositoryItemsFilter<T>[] filters)
    {
        _filters = filters;
    }

    public bool MatchesTheFilter(T item)
    {
        foreach (var filter in _filters)
        {
            if (!filter.MatchesTheFilter(item))
            {
                return false;
            }
        }

        return true;
    }

    public event Action Changed
    {
        add
        {
            foreach (var filter in _filters)
            {
                filter.Changed += value;
            }
        }
        remove
        {
            foreach (var filter in _filters)
            {
                filter.Changed -= value;
            }
        }
    }
}
